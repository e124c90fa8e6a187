/*
 * Saves models into a folder, and loads models of a given type from file paths.
 */
using System.Collections.Generic;
using CreditScoring.LeaningModels;

namespace CreditScoring.Services
{
  public interface ILearningModelSaveLoadService
  {
    void SaveModels(string folder);
    void Load<T>(IEnumerable<string> pathes);
  }

}
