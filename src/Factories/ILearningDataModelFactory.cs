/*
 * Builds training data from a file, using 80 percent of rows by default, and also builds
 * unlabelled test data.
 */
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  public interface ILearningDataModelFactory
  {
    LearningDataModel CreateFromFile(string path, int takeDataInPersent = 80);

    TestDataModel CreateTestDataFromFile(string path);
  }
}
