using System;
using System.IO;
using System.Windows.Forms;
using HostExample;
using renvofen.micaps3;
using Xunit;

namespace Tests
{
    public class EnsembleTests
    {
        static readonly string Mean = Path.Combine(TestData.Deploy, "nwpense.txt");

        /// <summary>Opens the analysis window of a new host on a group of a native and a 1-degree model.</summary>
        static nwpAnalysisData Open(HostWindow host)
        {
            string a = TestData.Dir("modelA"), b = TestData.Dir("modelB");
            TestData.Native(Path.Combine(a, "26121320.024"), (lon, lat) => 5000 + lat);
            TestData.OneDegree(Path.Combine(b, "26121320.024"), (lon, lat) => 5100 + lat + lon / 10);
            TestData.Ini(a, b);
            File.Delete(Mean);
            host.Show();
            host.toolbar.Items[0].PerformClick();
            nwpAnalysisData form = nwpCreTestFormat.gdForm;
            TestData.Find<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            TestData.Find<DateTimePicker>(form, "dateTimePicker4").Value = new DateTime(2026, 12, 13);
            return form;
        }

        [Fact]
        public void ShowWritesTheWeightedMeanAndTheHostGetsDataReady()
        {
            using (HostWindow host = new HostWindow())
            {
                nwpAnalysisData form = Open(host);
                Assert.Equal(2, TestData.Find<ListBox>(form, "listBox1").Items.Count);
                Assert.Equal("0.5,0.5", TestData.Find<TextBox>(form, "textBox1").Text);

                string output = TestData.Output(() => TestData.Find<Button>(form, "button1").PerformClick());

                Assert.Contains("DataReady " + Application.StartupPath + "\\modual\\nwpcredit\\nwpense.txt", output);
                float[] mean = TestData.ReadGrid(Mean);
                Assert.Equal(5328, mean.Length);
                // (lon 0, lat 90), (lon 2.5, lat 87.5) between the 1-degree points, (lon 100, lat 0)
                Assert.Equal(5140f, mean[0], 2);
                Assert.Equal(5050 + 87.5f + 2.5f / 20, mean[1 + 144], 2);
                Assert.Equal(5055f, mean[40 + 144 * 36], 2);
            }
        }

        [Fact]
        public void AMissingModelOrAPointOutsideARegionalGridIsLeftOutOfTheMean()
        {
            using (HostWindow host = new HostWindow())
            {
                nwpAnalysisData form = Open(host);
                Button show = TestData.Find<Button>(form, "button1");
                string b = (string)TestData.Find<ListBox>(form, "listBox1").Items[1];
                // model B covers lon 60..150, lat 60..10 only
                TestData.Grid(Path.Combine(b, "26121320.024"), 60, 60, 1, -1, 91, 51, (lon, lat) => 5100 + lat + lon / 10);
                show.PerformClick();
                float[] mean = TestData.ReadGrid(Mean);
                Assert.Equal(5090f, mean[0], 2);                    // lon 0, lat 90: model A alone
                Assert.Equal(5105f, mean[40 + 144 * 16], 2);        // lon 100, lat 50: both

                File.Delete(Path.Combine(b, "26121320.024"));
                show.PerformClick();
                Assert.Equal(5050f, TestData.ReadGrid(Mean)[40 + 144 * 16], 2);

                // no model has a file for this day
                TestData.Find<DateTimePicker>(form, "dateTimePicker4").Value = new DateTime(2026, 12, 12);
                string output = null;
                var messages = TestData.Answering(() => output = TestData.Output(() => show.PerformClick()));
                Assert.Equal("无法计算，请检查文件是否存在", Assert.Single(messages));
                Assert.DoesNotContain("DataReady", output);
            }
        }

        [Fact]
        public void AWeightCountUnlikeTheListIsRefusedAndWritesNothing()
        {
            using (HostWindow host = new HostWindow())
            {
                nwpAnalysisData form = Open(host);
                TestData.Find<TextBox>(form, "textBox1").Text = "1";
                string output = null;
                var messages = TestData.Answering(() => output = TestData.Output(() => TestData.Find<Button>(form, "button1").PerformClick()));
                Assert.StartsWith("错误数目1", messages[0]);
                Assert.False(File.Exists(Mean));
                Assert.DoesNotContain("DataReady", output);
            }
        }

        [Fact]
        public unsafe void RegriddingInterpolatesAForeignGridAndMarksPointsOutsideIt()
        {
            // 5-degree grid, 72 x 19 points, longitude 0..355, latitude 90 down to 0; header of 11 floats first.
            float[] block = new float[11 + 72 * 19];
            for (int j = 0; j < 19; j++)
                for (int i = 0; i < 72; i++)
                    block[11 + i + 72 * j] = i * 5 + 1000 * (90 - j * 5);
            fixed (float* p = block)
            {
                float[] g = nwpAnalysisData.biInterpolation(p, 72, 19, 0, 90, 5, -5);
                Assert.Equal(2.5f + 1000 * 87.5f, g[1 + 144 * 1]);    // lon 2.5, lat 87.5: middle of a cell
                Assert.Equal(100f + 1000 * 60f, g[40 + 144 * 12]);     // lon 100, lat 60: a grid point
                Assert.Equal(999999f, g[40 + 144 * 36]);              // lat 0: its cell reaches below the grid
                // the same block as a grid from lon -300 to 55: lon 100 lies east of it
                Assert.Equal(999999f, nwpAnalysisData.biInterpolation(p, 72, 19, -300, 90, 5, -5)[40 + 144 * 12]);
            }
            float[] native = new float[11 + 5328];
            native[11 + 5327] = 42;
            native[11 + 143] = 7;
            fixed (float* p = native)
            {
                Assert.Equal(42f, nwpAnalysisData.biInterpolation(p, 144, 37, 0, 90, 2.5f, -2.5f)[5327]);
                // 144x37 rows from lat 0 up to 90: the first row's last point is lon 357.5, lat 0
                Assert.Equal(7f, nwpAnalysisData.biInterpolation(p, 144, 37, 0, 0, 2.5f, 2.5f)[143 + 144 * 36]);
            }
        }
    }
}
