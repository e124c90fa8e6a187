/*
 * Reads a semicolon-separated file whose first column is skipped, whose last column is the outcome
 * and whose first row holds the headers. Before parsing, each value has dots replaced by commas
 * and NA replaced by 0. CreateFromFile keeps rows from the front of the file up to a percentage
 * and adds them in alternating classes, starting with 0. CreateTestDataFromFile keeps every row
 * and stores no outcomes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Accord.MachineLearning;
using Accord.Math;
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  public sealed class LearningDataModelFactory : ILearningDataModelFactory
  {
    private readonly char[] separator = new []{';'};
    public LearningDataModel CreateFromFile(string path, int take, int skip, int takeDataInPersent)
    {
      var lines = File.ReadAllLines(path);

      var cnt = lines.Count();

      // The first header is dropped to match the first field dropped from each row.
      var headers = lines.First().Split(separator).Skip(1);
      int columns = headers.Count();

      List<double[]> list = new List<double[]>();
      List<int> outputs = new List<int>();

      var outputZero = 0;
      var outputOne = 0;

      // cnt counts the header too. With 1001 lines and 80 percent, 810*100/1001 gives 80, which
      // passes, and 811*100/1001 gives 81, which does not, so 811 rows are kept.
      foreach (var line in lines.Skip(1).Where((a, i) => ((i*100/cnt) <= takeDataInPersent)))
      {
        try
        {
          var values = line.Split(separator).Skip(1).ToArray();

          // Rows with fewer fields than there are headers are skipped.
          if (values.Length < columns)
          {
            continue;
          }

          // Commas make the numbers parse under a culture that uses a comma as its decimal
          // separator.
          var newValues = values.Select(a => a.Replace(".", ",").Replace("NA", "0"));

          // Single throws unless the row has exactly as many fields as there are headers.
          var output = newValues.Skip(columns - 1)
            .Select(a => Convert.ToInt32(a))
            .Single();

          // A class-0 row is accepted only when the class-1 count has caught up, and a class-1 row
          // only when it is behind, so the classes alternate 0, 1, 0, 1. Any row that arrives out
          // of turn is dropped.
          if ((outputOne >= outputZero) && output == 0)
          {
            // The features are the first columns-2 fields, so the field just before the outcome is
            // left out. Take and Skip then narrow that range.
            list.Add(newValues.Take(columns-2).Take(take).Skip(skip)
              .Select(Convert.ToDouble)
              .ToArray());

            outputs.Add(output);
            ++outputZero;
          }
          else if (outputOne < outputZero && output == 1)
          {
            list.Add(newValues.Take(columns - 2).Take(take).Skip(skip)
              .Select(Convert.ToDouble)
              .ToArray());

            outputs.Add(output);
            ++outputOne;
          }

        }
        catch (Exception)
        {
          // Any parse error is rethrown unchanged, so the whole read fails.
          throw;
        }
      }
      return new LearningDataModel
      {
        headers = headers,
        inputs = list.ToArray(),
        outputs = outputs.ToArray(),
      };
    }

    public TestDataModel CreateTestDataFromFile(string path)
    {
      var lines = File.ReadAllLines(path);

      var headers = lines.First().Split(separator).Skip(1);
      int columns = headers.Count();

      List<double[]> list = new List<double[]>();

      foreach (var line in lines.Skip(1))
      {
        try
        {
          var values = line.Split(separator).Skip(1).ToArray();

          if (values.Length < columns)
          {
            continue;
          }

          var newValues = values.Select(a => a.Replace(".", ",").Replace("NA", "0"));

          // The features are the same first columns-2 fields as in training.
          list.Add(newValues.Take(columns - 2).Select(Convert.ToDouble)
            .ToArray());
        }
        catch (Exception)
        {
          throw;
        }
      }
  

      return new TestDataModel {headers = headers, inputs = list.ToArray()};
    }

    public LearningDataModel CreateFromFile(string path, int takeDataInPersent = 80)
    {
      // Keeps every feature column.
      return CreateFromFile(path, int.MaxValue, 0, takeDataInPersent);
    }
  }
}
