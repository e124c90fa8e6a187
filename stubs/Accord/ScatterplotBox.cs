/*
 * Stands in for Accord.NET's scatterplot window, which the package registry doesn't serve: a
 * Windows Forms window that draws a Scatterplot with ZedGraph on a UI thread of its own.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Accord.Statistics.Visualizations;
using ZedGraph;

namespace Accord.Controls
{
  public class ScatterplotBox : Form
  {
    private static readonly Color[] Colors = { Color.Blue, Color.Red, Color.Green, Color.Orange };

    private readonly ZedGraphControl _graph;

    private ScatterplotBox(Scatterplot scatterplot)
    {
      Size = new Size(600, 500);
      _graph = new ZedGraphControl { Dock = DockStyle.Fill };
      for (int i = 0; i < scatterplot.Series.Count; i++)
      {
        var series = scatterplot.Series[i];
        var curve = _graph.GraphPane.AddCurve(series.Name, series.X, series.Y, Colors[i % Colors.Length], SymbolType.Circle);
        curve.Line.IsVisible = false;
      }
      _graph.AxisChange();
      Controls.Add(_graph);
    }

    /// <summary>
    /// Opens the window on a thread of its own and returns once it is shown.
    /// </summary>
    public static ScatterplotBox Show(Scatterplot scatterplot)
    {
      ScatterplotBox box = null;
      var shown = new ManualResetEvent(false);
      var thread = new Thread(() =>
      {
        box = new ScatterplotBox(scatterplot);
        box.Shown += (sender, e) => shown.Set();
        Application.Run(box);
      });
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
      shown.WaitOne();
      return box;
    }

    /// <summary>
    /// These setters return nothing in this stub, so they can't be chained as with Accord's
    /// ScatterplotBox, whose setters return the box itself.
    /// </summary>
    public void SetTitle(string title)
    {
      Change(() => Text = _graph.GraphPane.Title.Text = title);
    }

    public void SetSymbolSize(float size)
    {
      Change(() =>
      {
        foreach (LineItem curve in _graph.GraphPane.CurveList)
        {
          curve.Symbol.Size = size;
          curve.Symbol.IsVisible = size > 0;
        }
      });
    }

    public void SetLinesVisible(bool visible)
    {
      Change(() =>
      {
        foreach (LineItem curve in _graph.GraphPane.CurveList)
          curve.Line.IsVisible = visible;
      });
    }

    public void SetScaleTight(bool tight)
    {
      Change(() =>
      {
        double grace = tight ? 0 : 0.1;
        _graph.GraphPane.XAxis.Scale.MinGrace = _graph.GraphPane.XAxis.Scale.MaxGrace = grace;
        _graph.GraphPane.YAxis.Scale.MinGrace = _graph.GraphPane.YAxis.Scale.MaxGrace = grace;
      });
    }

    private void Change(Action action)
    {
      Invoke(new Action(() =>
      {
        action();
        _graph.AxisChange();
        _graph.Invalidate();
      }));
    }
  }
}
