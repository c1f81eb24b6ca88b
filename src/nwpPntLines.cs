/*
 * Shows, for one group of model directories from nwpcredit.ini, each model's value at the grid
 * point nearest the stored map position over lead times 000 to 240 in 24-hour steps. Load fills
 * the group list and the directory table. The button needs a group chosen: it reads each lead's
 * file, regrids it to the 144x37 grid through nwpAnalysisData, and fills both the list and the
 * values array. Paint then draws one line per model from that array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// Values of each model of a group at the last map point, against lead time 000 to 240.
    /// </summary>
    public partial class nwpPntLines : Form
    {
        string deploymentPath = Application.StartupPath + "\\modual\\nwpcredit";

        /// <summary>
        /// nwpPath[group, i] is a group's i-th directory, so a group can hold at most 100;
        /// nwpPathNum[group] counts the filled ones.
        /// </summary>
        string[,] nwpPath = null;
        int[] nwpPathNum = null;
        // values[model, lead / 24]; NaN where that lead's file is missing
        float[,] values = null;

        public nwpPntLines()
        {
            InitializeComponent();

            comboBox2.Items.Add("08"); comboBox2.Items.Add("20"); comboBox2.Items.Add("14"); comboBox2.Items.Add("02");
            comboBox2.Text = "20";
        }

        private void nwpPntLines_Load(object sender, EventArgs e)
        {
            if (!File.Exists(deploymentPath + "\\nwpcredit.ini")) return;

            IniFile ini = new IniFile(deploymentPath + "\\nwpcredit.ini");
            string str_section1 = "多模式资料集成";
            int mNum = Convert.ToInt32(ini.ReadString(str_section1, "预设组数", ""));
            nwpPath = new string[mNum, 100];
            nwpPathNum = new int[mNum];
            for (int j = 0; j < mNum; j++)
            {
                nwpPathNum[j] = Convert.ToInt32(ini.ReadString(str_section1, "目录数-组" + (j + 1), ""));
                for (int i = 0; i < nwpPathNum[j]; i++)
                {
                    // Only the text before the first comma is kept, so "dir,height,500" yields
                    // "dir".
                    nwpPath[j, i] = ini.ReadString(str_section1, "组" + (j + 1) + "资料目录" + (i + 1), "").Split(',')[0].Trim();
                }
                comboBox1.Items.Add(ini.ReadString(str_section1, "组" + (j + 1) + "名称", ""));
            }
        }

        unsafe private void button1_Click(object sender, EventArgs e)
        {
            int group = comboBox1.SelectedIndex;
            if (group < 0) return;
            // Nearest point of the 2.5-degree grid, longitude 0..357.5 and latitude 90 down to 0.
            int ii = ((int)Math.Round(nwpCreTestFormat.mouseLon / 2.5) % 144 + 144) % 144;
            // Rounding picks the nearest row: latitude 44 gives 18.4, row 18, which is latitude
            // 45; latitude -30 gives row 48 and the message below. The longitude above wraps, so
            // -5 gives column 142 and 359 gives column 0.
            int jj = (int)Math.Round((90 - nwpCreTestFormat.mouselat) / 2.5);
            if (jj < 0 || jj > 36)
            {
                MessageBox.Show("该点不在0～90N范围内：" + nwpCreTestFormat.mouselat);
                return;
            }

            listBox1.Items.Clear();
            // Rebuilt on each click; a lead stays NaN when its file is not read, and the chart
            // skips it.
            values = new float[nwpPathNum[group], 11];
            for (int k = 0; k < nwpPathNum[group]; k++)
            {
                listBox1.Items.Add(nwpPath[group, k]);
                for (int s = 0; s < 11; s++)
                {
                    string lead = (s * 24).ToString("000");
                    // For 1 December 2026, hour 20 and lead 48, the name is dir\26120120.048.
                    string fn = nwpPath[group, k] + @"\" + dateTimePicker1.Value.ToString("yyMMdd") + comboBox2.Text.Trim() + "." + lead;
                    values[k, s] = float.NaN;
                    float* mic4 = nwpAnalysisData.readMicaps4(fn);
                    // A negative first value counts as a failed read: it is logged when a log is
                    // set, and the lead is left out of the list.
                    if (*mic4 < 0)
                    {
                        if (GlobalRes.micapsLog != null)
                            GlobalRes.micapsLog.WriteLine("LOG_82_文件不存在" + fn);
                        continue;
                    }
                    // Header entries 1, 2, 3, 4, 7 and 8 go in as column and row counts, start
                    // longitude and latitude, and the two steps. The result runs row by row over
                    // 144 columns, hence ii + 144 * jj.
                    float[] grid = nwpAnalysisData.biInterpolation(mic4, (int)(*(mic4 + 1)), (int)(*(mic4 + 2)),
                        *(mic4 + 3), *(mic4 + 4), *(mic4 + 7), *(mic4 + 8));
                    values[k, s] = grid[ii + 144 * jj];
                    listBox1.Items.Add("  " + lead + "  " + values[k, s]);
                }
            }
            pictureBox1.Invalidate();
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (values == null) return;
            float vmin = float.MaxValue, vmax = float.MinValue;
            foreach (float v in values)
            {
                if (float.IsNaN(v)) continue;
                vmin = Math.Min(vmin, v);
                vmax = Math.Max(vmax, v);
            }
            // Keeps the division below finite when all values are equal or none was read; 5045
            // alone gives the range 5045 to 5046.
            if (vmax <= vmin) vmax = vmin + 1;
            Color[] colors = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown };
            float w = pictureBox1.Width - 20, h = pictureBox1.Height - 20;
            for (int k = 0; k < values.GetLength(0); k++)
            {
                List<PointF> pts = new List<PointF>();
                for (int s = 0; s < 11; s++)
                {
                    // Leads spread evenly across the width inside a 10-pixel margin, and the
                    // highest value sits at the top. A skipped lead makes the line join its
                    // neighbours.
                    if (!float.IsNaN(values[k, s]))
                        pts.Add(new PointF(10 + w * s / 10, 10 + h * (vmax - values[k, s]) / (vmax - vmin)));
                }
                // A model with fewer than two read leads draws nothing, and the colours repeat
                // after six models.
                if (pts.Count > 1)
                    e.Graphics.DrawLines(new Pen(colors[k % colors.Length], 2), pts.ToArray());
            }
        }
    }
}
