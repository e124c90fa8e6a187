/*
 * View model for the main window, where the user picks training and test files, trains the
 * learning models, runs cross-validation and ROC validation, scores a test file and saves or loads
 * trained models. Each command resolves every named model of one interface from the Unity
 * container and runs it in parallel with PLINQ over data built by ILearningDataModelFactory. The
 * chosen file paths are the state shared between commands. Test results depend on the container's
 * singleton models having been trained or loaded first. Every action runs synchronously through
 * SaveExec, which reports success or the error in a message box.
 */
using CreditScoring.Factories;
using CreditScoring.LearningValidations;
using CreditScoring.LeaningModels;
using CreditScoring.Models;
using CreditScoring.Properties;
using CreditScoring.Services;
using CreditScoring.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows;

namespace CreditScoring.ViewModels
{
    public class MainViewModel : BaseViewModel<IMainView>, IMainViewModel
    {
        private static readonly Logger Log = LogManager.GetLogger(typeof(IMainViewModel).Name);
        
	    private readonly ILearningDataModelFactory _learningDataModelFactory;
	    private readonly ICrossValidation _crossValidation;
	    private readonly IRocValidationMethod _rocValidationMethod;
	    private readonly IUnityContainer _unityContainer;
	    private readonly ILearningModelSaveLoadService _learningModelSaveLoadService;
	    public DelegateCommand OpenTrainForSvmCommand { get; private set; }
        public DelegateCommand LoadSerializatedModelsCommand { get; private set; }
        public DelegateCommand SaveLearnedModelsCommand { get; private set; }
        public DelegateCommand OpenTrainForNaiveBaysCommand { get; private set; }
        public DelegateCommand OpenTestCommand { get; private set; }
        public DelegateCommand RunLearningSvmCommand { get; private set; }
        public DelegateCommand RunLearningNaiveBayesCommand { get; private set; }
        public DelegateCommand RunCrossValidationForSvmCommand { get; private set; }
        public DelegateCommand RunRocValidationForSvmCommand { get; private set; }
        public DelegateCommand RunCrossValidationForNaiveBayesCommand { get; private set; }
        public DelegateCommand RunRocValidationForNaiveBayesCommand { get; private set; }
        public CrossValidationSettings CrossValidationSettingsForSvm { get; private set;}
        public CrossValidationSettings CrossValidationSettingsForNaiveBays { get; private set; }
        public DelegateCommand TestCommand { get; private set; }

		/// <summary>
		/// Paths chosen through the open commands; each stays null until a file is picked and keeps
		/// its old value when a later dialog is cancelled.
		/// </summary>
		private string _trainSvmDataFilePath;
	    private string _testSvmDataFilePath;
        private string _trainNaiveBaysDataFilePath;

	    /// <summary>
	    /// Fields behind the bound result properties; each command run assigns a new list, so every
	    /// run raises PropertyChanged for its property.
	    /// </summary>
	    private IEnumerable<CrossValidationResults> _crossValidationResultsForNaiveBays;
	    private IEnumerable<CrossValidationResults> _crossValidationResultsForSvm;
	    private IEnumerable<RocValidationResults> _rocValidationResultsForSvm;
	    private IEnumerable<RocValidationResults> _rocValidationResultsForNaiveBays;
		

	    public IEnumerable<RocValidationResults> RocValidationResultsForSvm
	    {
		    get { return _rocValidationResultsForSvm; }
		    set
		    {
			    ChangeAndRaisePropertyChanged(value, ref _rocValidationResultsForSvm, () => RocValidationResultsForSvm);
		    }
	    }

	    public IEnumerable<RocValidationResults> RocValidationResultsForNaiveBays
	    {
		    get { return _rocValidationResultsForNaiveBays; }
		    set
		    {
			    ChangeAndRaisePropertyChanged(value, ref _rocValidationResultsForNaiveBays, () => RocValidationResultsForNaiveBays);
		    }
	    }

	    public  IEnumerable<CrossValidationResults> CrossValidationResultsForSvm
	    {
		    get { return _crossValidationResultsForSvm; }
		    set
		    {
				ChangeAndRaisePropertyChanged(value, ref _crossValidationResultsForSvm, () => CrossValidationResultsForSvm);
		    }
	    }


	    public IEnumerable<CrossValidationResults> CrossValidationResultsForNaiveBays
	    {
		    get { return _crossValidationResultsForNaiveBays; }
		    set
		    {
				ChangeAndRaisePropertyChanged(value, ref _crossValidationResultsForNaiveBays, () => CrossValidationResultsForNaiveBays);
		    }
	    }

	    /// <summary>
	    /// IsTeached is changed only by OpenSvmTrainFile and RunLearningFor; IsFileChoosen is
	    /// raised only when an SVM training file is chosen.
	    /// </summary>
	    public bool IsTeached { get; private set; }
	    public bool IsFileChoosen { get; set; }

		public MainViewModel(IMainView view, 
						     ILearningDataModelFactory learningDataModelFactory,
						     IUnityContainer unityContainer, 
						     ICrossValidation crossValidation,
						     IRocValidationMethod rocValidationMethod,
						     ILearningModelSaveLoadService learningModelSaveLoadService)
			:base(view)
		{
		    _learningDataModelFactory = learningDataModelFactory;
		    _unityContainer = unityContainer;
		    _crossValidation = crossValidation;
		    _rocValidationMethod = rocValidationMethod;
		    _learningModelSaveLoadService = learningModelSaveLoadService;

            CrossValidationSettingsForSvm = new CrossValidationSettings();
            CrossValidationSettingsForNaiveBays = new CrossValidationSettings();
            OpenTrainForSvmCommand = new DelegateCommand(OpenSvmTrainFile);
            OpenTrainForNaiveBaysCommand = new DelegateCommand(OpenNaiveBaysTrainFile);
			OpenTestCommand = new DelegateCommand(OpenTestFile);
            LoadSerializatedModelsCommand = new DelegateCommand(LoadSerializatedModels);
            SaveLearnedModelsCommand = new DelegateCommand(SaveLearnedModels);
            // Each command lambda reads the path field when it executes, not when it is built, so
            // it uses the file chosen last; a null path is passed to the factory as it is.
            RunLearningSvmCommand = new DelegateCommand(() => RunLearningFor<ILearningKsvmModel>(_trainSvmDataFilePath));
            RunLearningNaiveBayesCommand = new DelegateCommand(()=> RunLearningFor<ILearningModel>(_trainNaiveBaysDataFilePath));
            // Validation commands assign their result to the bound property, so the view refreshes
            // after every run, even when a failure leaves the list short or empty.
            RunCrossValidationForSvmCommand = new DelegateCommand(() => CrossValidationResultsForSvm = RunCrossValidationFor<ILearningKsvmModel>(_trainSvmDataFilePath, CrossValidationSettingsForSvm));
            RunRocValidationForSvmCommand = new DelegateCommand(() => RocValidationResultsForSvm = RunRocValidation<ILearningKsvmModel>(_trainSvmDataFilePath));
            RunCrossValidationForNaiveBayesCommand = new DelegateCommand(() => CrossValidationResultsForNaiveBays = RunCrossValidationFor<ILearningModel>(_trainNaiveBaysDataFilePath, CrossValidationSettingsForNaiveBays));
            RunRocValidationForNaiveBayesCommand = new DelegateCommand(() => RocValidationResultsForNaiveBays = RunRocValidation<ILearningModel>(_trainNaiveBaysDataFilePath));
            TestCommand = new DelegateCommand(Test);
		}

        /// <summary>
        /// Scores the file chosen through OpenTestCommand with every named ILearningKsvmModel, and
        /// writes one "&lt;Name&gt;.csv" per model into the same folder. An existing file with that
        /// name is replaced.
        /// </summary>
        private void Test()
        {
            SaveExec(() =>
            {
                var path = _testSvmDataFilePath;
                // While no test file is chosen, path is null, GetDirectoryName returns null, and
                // the check below skips all work.
                var folder = Path.GetDirectoryName(path);
                if (!String.IsNullOrWhiteSpace(path))
                {
                    var data = _learningDataModelFactory.CreateTestDataFromFile(path);
                    var learnedModels = _unityContainer.ResolveAll<ILearningKsvmModel>();

                    // PLINQ need not keep model order here, which is harmless because each model
                    // writes its own file named after it; all models read the same data object
                    // concurrently.
                    var results = learnedModels.AsParallel().Select(a => new {model = a, data = data.inputs.Select(a.Compute).ToArray()}).ToList();

                    foreach (var result in results)
                    {
                        var stringBuilder = new StringBuilder();
                        stringBuilder.AppendLine(string.Join(";", data.headers));

                        // Each output row is that input row's values joined with ';', followed by
                        // the model's result for the row, so result.data[i] lines up with
                        // data.inputs[i].
                        for (var i = 0; i < result.data.Length; i++)
                        {
                            stringBuilder.AppendLine(string.Join(";", data.inputs[i]) + ";" + result.data[i]);
                        }
                        var resultPath = Path.Combine(folder, $"{result.model.Name}.csv");
                        if (File.Exists(resultPath))
                        {
                            File.Delete(resultPath);
                        }
                        File.WriteAllText(resultPath, stringBuilder.ToString());
                    }
                }
            });
        }

        /// <summary>
        /// Saves every nameable ILearningKsvmModel into the folder picked in a Windows Forms
        /// dialog; nothing happens if the dialog is cancelled.
        /// </summary>
        private void SaveLearnedModels()
        {
            var folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SaveExec(() => _learningModelSaveLoadService.SaveModels(folderDialog.SelectedPath));
            }
        }

        /// <summary>
        /// Loads the selected files as ILearningKsvmModel and replaces same-named models in the
        /// container, so Test and the SVM commands then use the loaded models.
        /// </summary>
        private void LoadSerializatedModels()
        {
            var openDialog = new OpenFileDialog {Multiselect = true};
            if (openDialog.ShowDialog() == true)
            {
                SaveExec(() => _learningModelSaveLoadService.Load<ILearningKsvmModel>(openDialog.FileNames));
            }
        }

        /// <summary>
        /// Validates every named model of T in parallel against one data set built from the file.
        /// The list is returned even when SaveExec caught an error, holding whatever was added
        /// before it failed, possibly nothing.
        /// </summary>
        private IEnumerable<RocValidationResults> RunRocValidation<T>(string path) where T : ILearningModel
	    {
		    var rvr = new List<RocValidationResults>();
		    SaveExec(()=>
		    {
			    var learningData = _learningDataModelFactory.CreateFromFile(path, 20);
			    rvr.AddRange(_unityContainer
				    .ResolveAll<T>()
				    .AsParallel()
				    .Select(a=> _rocValidationMethod.Validate(a, learningData)));
		    });
		    return rvr;
	    }


	    /// <summary>
	    /// Works like RunRocValidation, but hands each cross-validation run the user's settings
	    /// object for this model family.
	    /// </summary>
	    private IEnumerable<CrossValidationResults> RunCrossValidationFor<T>(string path, CrossValidationSettings settings) where T : ILearningModel
	    {
		    var results = new List<CrossValidationResults>();
		    SaveExec(() =>
		    {
			    var learningData = _learningDataModelFactory.CreateFromFile(path, 100);
			    results.AddRange(_unityContainer
									.ResolveAll<T>()
									.AsParallel()
									.Select(a=> _crossValidation.Validate(a, learningData, settings)));
		    });
		    return results;
	    }

	    /// <summary>
	    /// Trains every named model of T in parallel on one shared data set. IsTeached is lowered
	    /// first and raised again only if data loading and all training succeed; if any model
	    /// throws, it stays false.
	    /// </summary>
	    private void RunLearningFor<T>(string filePath) where  T: ILearningModel
	    {
		    IsTeached = false;
		    RisePropertyChange(() => IsTeached);
		    SaveExec(()=>
		    {
				var allObjects = _unityContainer.ResolveAll<T>();
			    var data = _learningDataModelFactory.CreateFromFile(filePath, 80);
				allObjects.AsParallel().ForAll(a => a.TeachMe(data));
			    IsTeached = true;
			    RisePropertyChange(() => IsTeached);			    
		    });
	    }

		/// <summary>
		/// Runs the action synchronously on the calling thread and shows "Done!" only if it
		/// finishes. Otherwise it logs the exception and shows its message, so exceptions from the
		/// action do not propagate out of a command.
		/// </summary>
		private void SaveExec(Action action)
        {
            try
            {
                action();
                MessageBox.Show("Done!");
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void OpenTestFile()
        {
            SetFileFor(ref _testSvmDataFilePath);
        }

        private void OpenNaiveBaysTrainFile()
        {
            SetFileFor(ref _trainNaiveBaysDataFilePath);
        }

		/// <summary>
		/// Unlike the other open commands, this one resets IsTeached and marks a file as chosen. If
		/// the dialog is cancelled while an earlier path is set, the old path is kept and the flags
		/// are still reset.
		/// </summary>
		private void OpenSvmTrainFile()
		{
			SetFileFor(ref _trainSvmDataFilePath);
			if (String.IsNullOrWhiteSpace(_trainSvmDataFilePath))
				return;

			IsFileChoosen = true;
			IsTeached = false;
			RisePropertyChange(() => IsFileChoosen);
			RisePropertyChange(() => IsTeached);
		}

        /// <summary>
        /// ShowDialog returns a nullable bool; only true stores the chosen name, so path is left
        /// untouched on cancel or close.
        /// </summary>
        private void SetFileFor(ref string path)
        {
            var openFileDialog = new OpenFileDialog();
            var dialogResult = openFileDialog.ShowDialog();
            if (dialogResult != null && dialogResult.Value)
            {
                path = openFileDialog.FileName;
            }
        }
    }
}
