/*
 * Starts a host window and checks the plug-in from the host's side. The checks cover the two
 * toolbar buttons and their single registration, which file headers it claims, and where the
 * analysis window opens. The flag that makes it open alone is shared static state, so the last
 * test restores it.
 */
using System.Windows.Forms;
using HostExample;
using renvofen.micaps3;
using Xunit;

namespace Tests
{
    public class HostTests
    {
        [Fact]
        public void StartAddsBothButtonsAndRegistersThePlugIn()
        {
            using (HostWindow host = new HostWindow())
            {
                // The first button opens the analysis window and the second the time-curve window;
                // later tests click them by this position.
                Assert.Equal(new[] { "&模式资料对比计算", "&模式资料时间曲线" },
                    new[] { host.toolbar.Items[0].Text, host.toolbar.Items[1].Text });
                UserAddedToolButtons uatb = Assert.IsType<UserAddedToolButtons>(Assert.Single(host.userAddedTool));
                Assert.Equal("RENVOFEN_MICAPS_NWPCREDIT", uatb.RegisteredName);
                Assert.Equal(new[] { host.toolbar.Items[0], host.toolbar.Items[1] }, uatb.AddedButtons);
            }
        }

        [Fact]
        public void HeaderClaimTakesNwpcreditVersion1Only()
        {
            using (HostWindow host = new HostWindow())
            {
                Assert.Equal("yes", host.plugin.TestFormatByHeader("NWPCREDIT 1"));
                // Case and extra spaces are ignored, but the version must be 1.
                Assert.Equal("yes", host.plugin.TestFormatByHeader(" nwpcredit  1"));
                Assert.Equal("no", host.plugin.TestFormatByHeader("NWPCREDIT 2"));
                Assert.Equal("no", host.plugin.TestFormatByHeader("diamond 4 height"));
                Assert.Equal("no", host.plugin.TestFormatByHeader("  "));
                Assert.Equal("no", host.plugin.TestFormatByHeader(""));
                string file = System.IO.Path.Combine(TestData.Dir("header"), "grid.000");
                TestData.Native(file, (lon, lat) => 5000);
                // A diamond 4 file's first line is refused, so OpenFile stops before it builds a
                // chart layer.
                Assert.Equal("not claimed", host.OpenFile(file));
            }
        }

        [Fact]
        public void Button1OpensTheAnalysisWindowInTheMapViewAndAgainAfterClosing()
        {
            using (HostWindow host = new HostWindow())
            {
                host.Show();
                host.toolbar.Items[0].PerformClick();
                nwpAnalysisData first = nwpCreTestFormat.gdForm;
                Assert.True(first.Visible);
                Assert.Same(host.view, first.Parent);

                // Closing disposes the window, so the next click must create a new one.
                first.Close();
                host.toolbar.Items[0].PerformClick();
                Assert.NotSame(first, nwpCreTestFormat.gdForm);
                Assert.True(nwpCreTestFormat.gdForm.Visible);
                Assert.Same(host.view, nwpCreTestFormat.gdForm.Parent);

                nwpCreTestFormat.gdForm.Close();
                // With this flag set the window opens top-level with no parent. The finally block
                // resets it so that later tests, which run one after another, see the default
                // again.
                GlobalRes.popFormDisplayAlone = true;
                try
                {
                    host.toolbar.Items[0].PerformClick();
                    Assert.True(nwpCreTestFormat.gdForm.TopLevel);
                    Assert.True(nwpCreTestFormat.gdForm.Visible);
                    Assert.Null(nwpCreTestFormat.gdForm.Parent);
                    nwpCreTestFormat.gdForm.Close();
                }
                finally
                {
                    GlobalRes.popFormDisplayAlone = false;
                }
            }
        }
    }
}
