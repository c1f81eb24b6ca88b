/*
 * Drives the time-curve window through a host window. The tests write model files, move the mouse
 * over the map view, and click the show button. They check the list entries, the drawn colours,
 * the log of a missing file, and the message for a point south of the equator.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HostExample;
using renvofen.micaps3;
using Xunit;

namespace Tests
{
    public class PntLinesTests
    {
        /// <summary>Moves the mouse over the host's map view to lon, lat.</summary>
        static void MouseOver(HostWindow host, float lon, float lat)
        {
            // OnMouseMove is protected, so it is called by reflection; the pixel reverses the
            // host's linear mapping, and any rounding error is absorbed by the 2.5-degree grid.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.view, new object[]
                { new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round(lon / 360 * host.view.Width), (int)Math.Round((90 - lat) / 180 * host.view.Height), 0) });
        }

        static nwpPntLines Open(HostWindow host, string a, string b)
        {
            TestData.Ini(a, b);
            host.Show();
            host.toolbar.Items[1].PerformClick();
            nwpPntLines form = nwpCreTestFormat.npl;
            TestData.Find<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            // With the default hour 20, file names start with 26120120.
            TestData.Find<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2026, 12, 1);
            return form;
        }

        [Fact]
        public void Button2ListsAndDrawsEachModelAtTheMapPointOverLeadTime()
        {
            string a = TestData.Dir("modelA"), b = TestData.Dir("modelB");
            // Model B gets no lead 24 file, to exercise the missing-file path.
            foreach (int lead in new[] { 0, 24, 48 })
            {
                TestData.Native(Path.Combine(a, "26120120." + lead.ToString("000")), (lon, lat) => 5000 + lat + lead);
                if (lead != 24)
                    TestData.OneDegree(Path.Combine(b, "26120120." + lead.ToString("000")), (lon, lat) => 5200 + lon - lead);
            }
            StringWriter log = new StringWriter();
            GlobalRes.micapsLog = log;
            try
            {
                using (HostWindow host = new HostWindow())
                {
                    nwpPntLines form = Open(host, a, b);
                    MouseOver(host, 31, 44);   // nearest grid point: lon 30, lat 45
                    TestData.Find<Button>(form, "button1").PerformClick();

                    // At lon 30 and lat 45, model A gives 5000 + 45 + lead, which is 5045, 5069
                    // and 5093. Model B gives 5200 + 30 - lead, which is 5230 and 5182, and has no
                    // 024 entry.
                    Assert.Equal(new object[] { a, "  000  5045", "  024  5069", "  048  5093", b, "  000  5230", "  048  5182" },
                        TestData.Find<ListBox>(form, "listBox1").Items.Cast<object>());
                    Assert.Contains("LOG_82_文件不存在" + b + "\\26120120.024", log.ToString());

                    PictureBox chart = TestData.Find<PictureBox>(form, "pictureBox1");
                    Bitmap bmp = new Bitmap(chart.Width, chart.Height);
                    chart.DrawToBitmap(bmp, new Rectangle(0, 0, chart.Width, chart.Height));
                    // Model A draws in red and model B in blue; B's two leads are enough for a
                    // line.
                    bool red = false, blue = false;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                        {
                            Color c = bmp.GetPixel(x, y);
                            red |= c.R > 200 && c.G < 50 && c.B < 50;
                            blue |= c.B > 200 && c.R < 50 && c.G < 50;
                        }
                    Assert.True(red && blue);
                }
            }
            finally
            {
                // The log is static host state, so it is cleared even when an assertion fails.
                GlobalRes.micapsLog = null;
            }
        }

        [Fact]
        public void APointSouthOfTheEquatorGivesAMessageAndNoValues()
        {
            using (HostWindow host = new HostWindow())
            {
                nwpPntLines form = Open(host, TestData.Dir("modelA"), TestData.Dir("modelB"));
                MouseOver(host, 100, -30);
                var messages = TestData.Answering(() => TestData.Find<Button>(form, "button1").PerformClick());
                // Latitude -30 falls on row 48, beyond 36, so the click returns before it reads
                // any file.
                Assert.StartsWith("该点不在0～90N范围内", Assert.Single(messages));
                Assert.Empty(TestData.Find<ListBox>(form, "listBox1").Items.Cast<object>());
            }
        }
    }
}
