/*
 * These tests drive the host window end to end against synthetic model and sounding files,
 * checking verification scores, score-based ensemble weights and the NWPCREDIT batch output. Each
 * test first writes model files through Models into scratch directories. It then either sets the
 * scoring form's controls through TestData.Find or passes a control file to HostWindow.OpenFile.
 * It compares the numbers shown or written with values worked out from TestData.Field. The perfect
 * model reproduces the analyses exactly, so its scores are known in advance, while the perturbed
 * model changes only its forecasts.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HostExample;
using renvofen.micaps3;
using Xunit;

namespace Tests
{
    public class VerificationTests
    {
        /// <summary>
        /// Every file name and picker value below is an offset from this 20-hour run time.
        /// </summary>
        static readonly DateTime Day0 = new DateTime(2026, 12, 1, 20, 0, 0);

        /// <summary>Model files from Day0 on: analyses (.000) of 20 and of 08 and 24, 36 and 48 hour
        /// forecasts. The perfect model forecasts the later analyses on the native grid; the perturbed
        /// one adds a wave, on a 1-degree grid.</summary>
        static void Models(string perfect, string perturbed, int days)
        {
            for (int d = 0; d < days; d++)
                foreach (int lead in new[] { 0, 12, 24, 36, 48 })
                {
                    // lead 12 stands for the next day's analysis of 08
                    string name = lead == 12 ? Day0.AddDays(d).AddHours(12).ToString("yyMMddHH") + ".000"
                        : Day0.AddDays(d).ToString("yyMMddHH") + "." + lead.ToString("000");
                    // Valid time is in days after Day0. For d=0 and lead 36 it is 1.5, the same as
                    // the lead-12 file of d=1 (1 + 0.5), so a perfect 36-hour forecast equals the
                    // next day's 08 analysis.
                    double valid = d + lead / 24.0;
                    TestData.Native(Path.Combine(perfect, name), (lon, lat) => TestData.Field(valid, lon, lat));
                    // The wave is skipped for every .000 file, including the 08 analysis written
                    // under lead 12, so both directories hold identical analyses and differ only
                    // in their forecasts.
                    TestData.OneDegree(Path.Combine(perturbed, name), (lon, lat) => TestData.Field(valid, lon, lat)
                        + (name.EndsWith(".000") ? 0 : 40 * Math.Cos((5 * lon + 3 * lat) * Math.PI / 180)));
                }
        }

        static float[] Scores(nwpAnalysisData form)
        {
            // Gives one float per ListBox item, parsed with the current culture and kept in list
            // order; the tests take the first entry as the perfect model.
            return TestData.Find<ListBox>(form, "listBox2").Items.Cast<object>().Select(o => float.Parse(o.ToString())).ToArray();
        }

        static nwpAnalysisData ScoreDecember(HostWindow host, string perfect, string perturbed)
        {
            Models(perfect, perturbed, 4);
            TestData.Ini(perfect, perturbed);
            host.Show();
            host.toolbar.Items[0].PerformClick();
            // The form is read from nwpCreTestFormat.gdForm only after the toolbar click has
            // opened it.
            nwpAnalysisData form = nwpCreTestFormat.gdForm;
            TestData.Find<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            TestData.Find<DateTimePicker>(form, "dateTimePicker1").Value = Day0.Date;
            TestData.Find<DateTimePicker>(form, "dateTimePicker2").Value = Day0.Date.AddDays(3);
            TestData.Find<ComboBox>(form, "comboBox2").Text = "20";
            TestData.Find<ComboBox>(form, "comboBox3").Text = "24";
            // The settings above score 24-hour forecasts of the 20 run over four days.
            TestData.Find<Button>(form, "button4").PerformClick();
            return form;
        }

        [Fact]
        public void ComputeListsOneScorePerModelInDecember()
        {
            using (HostWindow host = new HostWindow())
            {
                string perfect = TestData.Dir("perfect");
                nwpAnalysisData form = ScoreDecember(host, perfect, TestData.Dir("perturbed"));
                float[] scores = Scores(form);
                Assert.Equal(2, scores.Length);
                // The perfect forecasts equal their verifying analyses, so the score is 1 to four
                // places, while the wave lowers the perturbed model's score without reaching zero.
                Assert.Equal(1f, scores[0], 4);
                Assert.InRange(scores[1], 0.1f, 0.99f);

                // 36 hours after the run of 20 is verified by the analysis of 08
                TestData.Find<ComboBox>(form, "comboBox3").Text = "36";
                Button compute = TestData.Find<Button>(form, "button4");
                compute.PerformClick();
                Assert.Equal(1f, Scores(form)[0], 4);

                // a day without the perfect model's forecast is left out of its mean
                File.Delete(Path.Combine(perfect, "26120120.036"));
                compute.PerformClick();
                Assert.Equal(1f, Scores(form)[0], 4);
            }
        }

        [Fact]
        public void CorrelationWeightsComeFromTheScoresAndShowAveragesWithThem()
        {
            using (HostWindow host = new HostWindow())
            {
                string perfect = TestData.Dir("perfect"), perturbed = TestData.Dir("perturbed");
                nwpAnalysisData form = ScoreDecember(host, perfect, perturbed);
                float[] scores = Scores(form);
                // The scores are normalised to sum to 1; for example, scores of 1 and 0.6 give
                // weights of 0.625 and 0.375.
                float[] w = { scores[0] / (scores[0] + scores[1]), scores[1] / (scores[0] + scores[1]) };

                TestData.Find<RadioButton>(form, "radioButton2").Checked = true;
                float[] shown = TestData.Find<TextBox>(form, "textBox1").Text.Split(',').Select(float.Parse).ToArray();
                Assert.Equal(w, shown, (x, y) => Math.Abs(x - y) < 1e-6);

                TestData.Find<DateTimePicker>(form, "dateTimePicker4").Value = Day0.Date;
                TestData.Find<Button>(form, "button1").PerformClick();
                // lon 5, lat 85 is a point of both grids
                float a = float.Parse(TestData.Value(TestData.Field(1, 5, 85)), CultureInfo.InvariantCulture);
                // The wave's phase at this point is 5*5 + 3*85 = 280 degrees.
                float b = float.Parse(TestData.Value(TestData.Field(1, 5, 85) + 40 * Math.Cos((25 + 255) * Math.PI / 180)), CultureInfo.InvariantCulture);
                // The written ensemble must match the weighted sum of both forecasts to one
                // decimal place.
                Assert.Equal(w[0] * a + w[1] * b, TestData.ReadGrid(Path.Combine(TestData.Deploy, "nwpense.txt"))[2 + 144 * 2], 1);

                TestData.Find<RadioButton>(form, "radioButton1").Checked = true;
                // Turning weighting off shows equal weights.
                Assert.Equal("0.5,0.5", TestData.Find<TextBox>(form, "textBox1").Text);
            }
        }

        [Fact]
        public void NwpcreditFileWritesSoundingErrorsAndCorrelationsPerDay()
        {
            string perfect = TestData.Dir("perfect"), high = TestData.Dir("high");
            Models(perfect, TestData.Dir("perturbed"), 5);
            // lon, lat, height minus analysis: four count; 20 is over 15 and 50E is outside 60-160E
            double[,] st = { { 115, 40, 3 }, { 120, 30, -4 }, { 100, 25, 5 }, { 140, 45, -2 }, { 130, 50, 20 }, { 50, 40, 0 } };
            for (int d = 0; d < 3; d++)
            {
                string text = "diamond 2 500hPa\n" + Day0.AddDays(d).ToString("yy MM dd HH") + " 500 6\n";
                for (int k = 0; k < 6; k++)
                {
                    // Each height is the first day's analysis plus the offset, so the error
                    // against the perfect forecast equals the offset.
                    double h = double.Parse(TestData.Value(TestData.Field(d, st[k, 0], st[k, 1])), CultureInfo.InvariantCulture) + st[k, 2];
                    text += (54000 + k) + " " + st[k, 0] + " " + st[k, 1] + " 100 500 " + TestData.Value(h) + " -10 5 270 12\n";
                }
                File.WriteAllText(Path.Combine(high, Day0.AddDays(d).ToString("yyMMddHH") + ".000"), text);
            }
            string file = Path.Combine(high, "check.txt");
            // The control file names the two ends of a three-day range, the model directory, the
            // lead and the sounding directory.
            File.WriteAllText(file, "NWPCREDIT 1\n26 12 01 20\n26 12 03 20\n" + perfect + "\n48\n" + high + "\n");
            string result = AppDomain.CurrentDomain.BaseDirectory + "nwpcredit.txt";
            // An old result file is removed so that it cannot satisfy the checks below.
            File.Delete(result);

            using (HostWindow host = new HostWindow())
            {
                Assert.Equal("Sucess", host.OpenFile(file));

                Func<string, float[]> values = line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                string[] lines = File.ReadAllLines(result);
                Assert.Equal(3, lines.Length);
                foreach (string line in lines)
                {
                    float[] v = values(line);
                    // The four counted offsets 3, -4, 5 and -2 give sqrt((9+16+25+4)/4) =
                    // sqrt(13.5) as the RMS error and (3+4+5+2)/4 = 3.5 as the mean absolute
                    // error.
                    Assert.Equal((float)Math.Sqrt(13.5), v[0], 2);
                    Assert.Equal(3.5f, v[1], 2);
                    // Each day's remaining ten values, rounded to four places, must equal exactly
                    // this list.
                    Assert.Equal(new float[] { 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, v.Skip(2).Select(x => (float)Math.Round(x, 4)));
                }

                // The flag is static shared state, so the finally block resets it even when an
                // assertion fails.
                GlobalRes.noMessageBox = true;
                try
                {
                    // the third day has no soundings: no errors, not the second day's
                    File.Delete(Path.Combine(high, "26120320.000"));
                    host.OpenFile(file);
                    // The third line must show zero errors rather than values carried over from
                    // the day before.
                    Assert.Equal(new float[] { 0, 0 }, values(File.ReadAllLines(result)[2]).Take(2));

                    // a missing analysis, then a missing forecast, ends the run at that day
                    File.Delete(Path.Combine(perfect, "26120520.000"));
                    host.OpenFile(file);
                    // The 48-hour forecast from the third day is verified by the deleted analysis,
                    // so the output stops after two lines.
                    Assert.Equal(2, File.ReadAllLines(result).Length);
                    File.Delete(Path.Combine(perfect, "26120220.048"));
                    host.OpenFile(file);
                    // The second day's forecast is now missing too, so only the first day is
                    // written.
                    Assert.Single(File.ReadAllLines(result));
                }
                finally
                {
                    GlobalRes.noMessageBox = false;
                }
            }
        }
    }
}
