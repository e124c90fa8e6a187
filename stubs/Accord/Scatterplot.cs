/*
 * Stands in for Accord.NET's scatterplot, which the package registry doesn't serve: the named
 * series of points to draw.
 */
using System.Collections.Generic;

namespace Accord.Statistics.Visualizations
{
  public class Scatterplot
  {
    public Scatterplot()
    {
      Series = new List<ScatterplotSeries>();
    }

    public List<ScatterplotSeries> Series { get; private set; }

    public void Add(string name, double[] x, double[] y)
    {
      Series.Add(new ScatterplotSeries { Name = name, X = x, Y = y });
    }
  }

  public class ScatterplotSeries
  {
    public string Name { get; set; }

    public double[] X { get; set; }

    public double[] Y { get; set; }
  }
}
