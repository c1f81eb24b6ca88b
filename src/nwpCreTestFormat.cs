/*
 * Adds two toolbar buttons to the host map application, and each button opens or re-shows one
 * shared static window. The constructor sets the folder holding the button bitmaps and the plug-in
 * name, and InitializedUI must then run to store the map and add the buttons. Messages from the
 * first window pass through HandleMessageFromPanel and FireUIMessage out to createdMessages
 * subscribers. Map mouse events only update the static cursor position. The TestFormat overrides
 * accept data by XML flag, or by a header whose first two tokens, split by ToStringArray, are
 * NWPCREDIT and 1.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public class nwpCreTestFormat : TestFormatClass, IUserMessageHandler
    {
        /// <summary>
        /// Shared by all instances and kept across clicks, it is replaced only after it has been
        /// disposed.
        /// </summary>
        static public nwpAnalysisData gdForm;
        static public nwpPntLines npl;

        public event UIMessage createdMessages;
        /// <summary>
        /// Always raises createdMessages with type "DataReady" and ignores the given type. param
        /// must be a string or null, otherwise the cast throws InvalidCastException.
        /// </summary>
        public void FireUIMessage(string type, object param)
        {
            if (createdMessages != null)
                createdMessages("DataReady", (string)param);
        }

        public bool createUIMessage = false;
        public bool CreateUIMessage
        {
            get { return createUIMessage; }
        }

        protected C_Map map;
        private Panel viewAreaA;
        public string openFileName = null;

        public static float mouseLon, mouselat;

        /// <summary>
        /// deployPath is the folder InitializedUI loads the button bitmaps from.
        /// </summary>
        public nwpCreTestFormat()
        {
            deployPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "/modual/nwpcredit";
            registeredName = "RENVOFEN_MICAPS_NWPCREDIT";

            createUIMessage = true;
        }

        public C_Map Map//实现了获取

        {
            get { return map; }
            set { map = value; }
        }

        /// <summary>
        /// Must run before either button is clicked, because the click handlers use map when they
        /// embed a window. Image.FromFile throws if a bitmap is missing from deployPath, and setup
        /// stops at that button.
        /// </summary>
        public void InitializedUI(C_Map map0, Panel viewArea, MenuStrip ms, ToolStrip ts, ref ArrayList userAddedTool)
        {
            map = map0;
            viewAreaA = viewArea;

            ToolStripButton gridDataButton = new ToolStripButton();
            gridDataButton.Image = System.Drawing.Image.FromFile(deployPath + "/griddata.bmp");

            gridDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            gridDataButton.ImageTransparentColor = Color.Magenta;
            gridDataButton.Name = "amdar_ProfileToolStripButton";
            gridDataButton.Size = new System.Drawing.Size(23, 22);
            gridDataButton.Text = "&模式资料对比计算";
            gridDataButton.Click += new System.EventHandler(ButtonClicked);
            ts.Items.Add(gridDataButton);

            ToolStripButton linesButton = new ToolStripButton();
            linesButton.Image = System.Drawing.Image.FromFile(deployPath + "/lines.bmp");

            linesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            linesButton.ImageTransparentColor = Color.Magenta;
            linesButton.Name = "amdar_ProfileToolStripButton";
            linesButton.Size = new System.Drawing.Size(23, 22);
            linesButton.Text = "&模式资料时间曲线";
            linesButton.Click += new System.EventHandler(Button2Clicked);
            ts.Items.Add(linesButton);

            UserAddedToolButtons uatb = new UserAddedToolButtons();
            uatb.RegisteredName = "RENVOFEN_MICAPS_NWPCREDIT";//声明按钮属于某个plugin
            // Both buttons are registered under the plug-in name.
            ToolStripButton[] tsbs = { gridDataButton, linesButton };//添加各个按钮实例

            uatb.AddedButtons = tsbs;//添加
            userAddedTool.Add(uatb);
        }

        /// <summary>
        /// Resizing needs no work here.
        /// </summary>
        public void Resize(int width, int height)
        {
        }

        public void ButtonClicked(Object sender, EventArgs e)
        {
            // The form is created on the first click and subscribed once, so panel messages reach
            // HandleMessageFromPanel.
            if (gdForm == null)
            {
                gdForm = new nwpAnalysisData();//必须new在这儿，不能在InitializedUI里，其onload只执行了一次
                gdForm.sendMessage += new UIPanel(HandleMessageFromPanel);
            }

            // A closed form is disposed and can't be shown again, so a fresh one is created and
            // subscribed.
            if (gdForm.IsDisposed)
            {
                gdForm = new nwpAnalysisData();
                gdForm.sendMessage += new UIPanel(HandleMessageFromPanel);
            }

            if (GlobalRes.popFormDisplayAlone)//仅本form
            {
                gdForm.TopLevel = true;
                gdForm.TopMost = true;
                // If the second-screen option is set but there are fewer than two screens, no
                // location is set and Show is skipped. The Visible assignment below still shows
                // the form.
                if (GlobalRes.popFormDisplayScn2)
                {
                    if (GlobalRes.screenNum >= 2)
                    {
                        gdForm.Location = new Point(GlobalRes.screens[1].WorkingArea.Left, GlobalRes.screens[1].WorkingArea.Top);
                        gdForm.Show();
                    }

                }
                else
                {
                    //最右下角
                    gdForm.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - gdForm.Width,
                        GlobalRes.screens[0].WorkingArea.Height - gdForm.Height);
                    // The location above puts the form's bottom-right corner at the bottom-right
                    // of the primary working area. For example, a 1920x1040 area and a 400x300
                    // form give (1520, 740).
                    gdForm.TopLevel = true;
                    gdForm.Show();
                }
            }
            else
            {
                // TopLevel must be false before Parent is set, because WinForms will not add a
                // top-level form to a control. The form then sits inside the map view.
                gdForm.TopLevel = false;
                gdForm.Parent = map.ViewWidget;
                gdForm.BringToFront();
            }

            // Setting Visible shows the form in every branch, including the second-screen case
            // with too few screens.
            gdForm.Visible = true;
            gdForm.BringToFront();
        }

        /// <summary>
        /// Uses the same display logic as ButtonClicked, but for the shared nwpPntLines window.
        /// That window is maximized on the second screen, and nothing subscribes to it, so it sends
        /// nothing through FireUIMessage.
        /// </summary>
        public void Button2Clicked(Object sender, EventArgs e)
        {
            if (npl == null)
            {
                npl = new nwpPntLines();
            }

            if (npl.IsDisposed)
            {
                npl = new nwpPntLines();
            }

            if (GlobalRes.popFormDisplayAlone)//仅本form
            {
                npl.TopLevel = true;
                npl.TopMost = true;
                if (GlobalRes.popFormDisplayScn2)
                {
                    if (GlobalRes.screenNum >= 2)
                    {
                        npl.Location = new Point(GlobalRes.screens[1].WorkingArea.Left, GlobalRes.screens[1].WorkingArea.Top);
                        //最大化
                        npl.WindowState = FormWindowState.Maximized;
                        npl.Show();
                    }

                }
                else
                {
                    //最右下角
                    npl.Location = new Point(GlobalRes.screens[0].WorkingArea.Width - npl.Width,
                        GlobalRes.screens[0].WorkingArea.Height - npl.Height);
                    npl.TopLevel = true;
                    npl.Show();
                }
            }
            else
            {
                npl.TopLevel = false;
                npl.Parent = map.ViewWidget;
                npl.BringToFront();
            }

            npl.Visible = true;
            npl.BringToFront();
        }

        /// <summary>
        /// Only the cursor's longitude and latitude are kept, in statics that other code can read.
        /// All other arguments are ignored.
        /// </summary>
        public void MapMessageHandler(C_Map map0, int mouseId, int actionId, int KEYStatus, Point scrPos, PointF lonlat, ArrayList objectsOnGraphic)
        {
            mouseLon = lonlat.X;
            mouselat = lonlat.Y;
        }

        public void HandleMessageFromPanel(string type, object param)
        {
            FireUIMessage(type, param);
        }

        /// <summary>
        /// Splits a line into tokens made of digits, '.', '-', ASCII letters and characters above
        /// code 128, such as Chinese text. Any other character, including code 128 itself, ends a
        /// token. Only the first 100 characters are read. Tokens are stored from index 1, and index
        /// 0 holds their count as a string, so "NWPCREDIT 1" gives {"2","NWPCREDIT","1"} followed
        /// by nulls. At most 50 tokens fit in 100 characters, so the 100-slot array can't overflow.
        /// A null line throws.
        /// </summary>
        public static string[] ToStringArray(string line)
        {
            string[] selectedString = new string[100];
            int wordStart = -1;
            bool flagStored = false;
            int tmpI = 1;
            int maxChar;
            int i;
            if (line.Length > 100)
                maxChar = 100;
            else
                maxChar = line.Length;

            for (i = 0; i < maxChar; i++)
            {
                if ((line[i] >= '0' && line[i] <= '9') || line[i] == '.' || line[i] == '-' ||
                    (line[i] >= 'a' && line[i] <= 'z') || (line[i] >= 'A' && line[i] <= 'Z') ||
                    line[i] > 128)// 常规字符串started or not
                {
                    if (!flagStored)
                    {
                        flagStored = true;
                        wordStart = i;
                    }
                }
                else
                {
                    if (flagStored)
                    {
                        flagStored = false;
                        selectedString[tmpI] = line.Substring(wordStart, i - wordStart);
                        tmpI = tmpI + 1;
                    }
                }
            }
            // A token still open at the end of the scanned characters is saved too.
            if (flagStored)// 常规字符串started or not
            {
                selectedString[tmpI] = line.Substring(wordStart, maxChar - wordStart);
                tmpI = tmpI + 1;
            }
            selectedString[0] = Convert.ToString(tmpI - 1);
            return selectedString;
        }

        public override string TestFormatByFileName(string filename)
        {
            // Files are never recognized by name alone.
            return "no";
        }

        public override string TestFormatByXmlFlag(string xmlFlag)
        {
            // Matches the same name that the constructor registers.
            if (xmlFlag == "RENVOFEN_MICAPS_NWPCREDIT") return "yes";
            return "no";
        }

        public override string TestFormatByHeader(string header)
        {
            string r = "no";
            string[] tmp = ToStringArray(header);
            // tmp[0] holds the token count; a header needs two tokens.
            if (Convert.ToInt32(tmp[0]) < 2) return r;
            // The first token is compared without regard to case, and the second must be exactly
            // "1". So "nwpcredit 1" gives "yes" and "NWPCREDIT 2" gives "no".
            if (tmp[1].Trim().ToUpper() == "NWPCREDIT" && tmp[2].Trim() == "1")
                r = "yes";

            return r;
        }
    }
}
