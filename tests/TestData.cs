using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Data files the tests write, and ways to drive the windows.</summary>
    static class TestData
    {
        public static readonly string Deploy = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modual", "nwpcredit");

        public static string Dir(string name)
        {
            string d = Path.Combine(Path.GetTempPath(), "nwpcredit-tests", name);
            if (Directory.Exists(d)) Directory.Delete(d, true);
            Directory.CreateDirectory(d);
            return d;
        }

        public static double Climate(double lat)
        {
            return 5880 - 780 * Math.Pow(Math.Sin(lat * Math.PI / 180), 2);
        }

        /// <summary>A 500 hPa field: the climate plus a wave that moves from day to day.</summary>
        public static double Field(double day, double lon, double lat)
        {
            return Climate(lat) + 60 * Math.Sin((3 * lon + 40 * day) * Math.PI / 180) * Math.Cos((2 * lat + 10 * day) * Math.PI / 180);
        }

        /// <summary>Writes a diamond 4 grid of nx x ny points from (slon, slat) by the given steps.</summary>
        public static void Grid(string file, double slon, double slat, double dlon, double dlat, int nx, int ny, Func<double, double, double> f)
        {
            StringBuilder sb = new StringBuilder("diamond 4 test\n");
            sb.AppendFormat(CultureInfo.InvariantCulture, "26 12 01 20 24 500 {0} {1} {2} {3} {4} {5} {6} {7} 4 480 608 0 0\n",
                dlon, dlat, slon, slon + dlon * (nx - 1), slat, slat + dlat * (ny - 1), nx, ny);
            for (int j = 0; j < ny; j++)
                for (int i = 0; i < nx; i++)
                    sb.Append(Value(f(slon + i * dlon, slat + j * dlat))).Append(i % 10 == 9 ? "\n" : " ");
            File.WriteAllText(file, sb.ToString());
        }

        /// <summary>The grid's own 144x37 layout: 2.5 degrees, longitude 0 east, latitude 90 down to 0.</summary>
        public static void Native(string file, Func<double, double, double> f)
        {
            Grid(file, 0, 90, 2.5, -2.5, 144, 37, f);
        }

        /// <summary>A 1-degree grid, 90N to 10S, that the plug-in must interpolate.</summary>
        public static void OneDegree(string file, Func<double, double, double> f)
        {
            Grid(file, 0, 90, 1, -1, 360, 101, f);
        }

        /// <summary>A value as the grid files hold it.</summary>
        public static string Value(double v)
        {
            return v.ToString("F3", CultureInfo.InvariantCulture);
        }

        /// <summary>Writes nwpcredit.ini with one group holding the given model directories; the
        /// entries after the first give the directory alone, without element and level.</summary>
        public static void Ini(params string[] dirs)
        {
            StringBuilder sb = new StringBuilder("[多模式资料集成]\n预设组数=1\n组1名称=test\n目录数-组1=" + dirs.Length + "\n");
            for (int i = 0; i < dirs.Length; i++)
                sb.Append("组1资料目录" + (i + 1) + "=" + dirs[i] + (i == 0 ? ",height,500" : "") + "\n");
            File.WriteAllText(Path.Combine(Deploy, "nwpcredit.ini"), sb.ToString(), Encoding.Default);
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Runs act, answering each message box it shows; returns their texts.</summary>
        public static List<string> Answering(Action act)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null) continue;
                    texts.Add((string)text.GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>Runs act and returns what it wrote to standard output.</summary>
        public static string Output(Action act)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try { act(); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        /// <summary>The 5328 values of a diamond 4 file written on the 144x37 grid.</summary>
        public static float[] ReadGrid(string file)
        {
            return File.ReadAllLines(file).Skip(2).SelectMany(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
