/*
 * Lets the user pick a group of model data directories listed in nwpcredit.ini, then builds a
 * weighted mean of those models' grids on a 144x37 grid of 2.5-degree steps and writes it to
 * nwpense.txt, announcing it through the sendMessage event. The Load handler fills the per-group
 * path tables, comboBox1 selects the group into listBox1 and currentGroup, and the weights travel
 * as comma-separated text in textBox1 that aveCaculate parses. The 计算 button scores each model by
 * anomaly correlation over a date range and stores weights proportional to those scores in
 * jichengCo, which reach textBox1 only when 相关系数权重 is toggled. Every grid read goes through
 * readMicaps4 and then biInterpolation before any averaging or scoring.
 */
using System;
using System.Windows.Forms;
using System.IO ;
using System.Runtime.InteropServices;

namespace renvofen.micaps3
{
    public partial class nwpAnalysisData : Form,fire_Interface
    {
        public event UIPanel sendMessage;
        /// <summary>
        /// Passes type and param to every handler of sendMessage and does nothing when no handler
        /// is attached; button1_Click uses it with "dataready" and the output file path.
        /// </summary>
        public void FireUIMessage(string type, Object param)
        {
            if (sendMessage != null)
            {
                sendMessage.Invoke(type, param);
            }
        }
        /// <summary>
        /// Folder from which nwpcredit.ini is read in the Load handler.
        /// </summary>
        string deploymentPath = Application.StartupPath + "\\modual\\nwpcredit";

        /// <summary>
        /// Tables indexed [group, directory], each sized 100x100 in the Load handler; nwpPath holds
        /// directory paths, element and level the second-to-last and last comma fields of each
        /// entry.
        /// </summary>
        string[,] nwpPath = null;
        string[,] nwpPath500 = null;//此变量无用
        string[,] level = null;
        string[,] element = null;
        /// <summary>
        /// Number of directories in each group, also the length of jichengCo and of the score
        /// arrays for the current group.
        /// </summary>
        int[] nwpPathNum = null;
        string[] groupName = null;
        
        /// <summary>
        /// Index of the group chosen in comboBox1, used by button4_Click to pick nwpPathNum and the
        /// row count of ano.
        /// </summary>
        int currentGroup = 0;
        float[] jichengCo = null;

        /// <summary>
        /// Anomaly correlation per [model, day] from button4_Click, NaN where a forecast or
        /// analysis was missing; anomean holds each model's mean over its scored days.
        /// </summary>
        float[,] ano=null;
        float[] anomean=null;

        /// <summary>
        /// Returns a pointer to floats: index 0 is negative on a failed read, indexes 1, 2, 3, 4, 7
        /// and 8 are used as column count, row count, start longitude, start latitude and the two
        /// steps, and grid values start at index 11.
        /// </summary>
        [DllImport("micapsBaseA.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe float* readMicaps4(string filename);

        /// <summary>
        /// Sets default run hours and lead times; the Load handler later replaces the items of
        /// comboBox2 and comboBox3 when the ini file exists.
        /// </summary>
        public nwpAnalysisData()
        {
            InitializeComponent();

            comboBox6.Items.Clear();
            comboBox6.Items.Add("08");comboBox6.Items.Add("20");comboBox6.Items.Add("14");comboBox6.Items.Add("02");
            comboBox6.Text = "20";

            comboBox2.Items.Clear();
            comboBox2.Items.Add("08"); comboBox2.Items.Add("20"); comboBox2.Items.Add("14"); comboBox2.Items.Add("02");
            comboBox2.Text = "20";

            comboBox3.Items.Clear();
            comboBox3.Items.Add("000");comboBox3.Items.Add("024");comboBox3.Items.Add("048");comboBox3.Items.Add("072");
            comboBox3.Items.Add("096");comboBox3.Items.Add("120");comboBox3.Items.Add("144");comboBox3.Items.Add("168");
            comboBox3.Items.Add("192");comboBox3.Items.Add("216");comboBox3.Items.Add("240");

            comboBox7.Items.Clear();
            comboBox7.Items.Add("000"); comboBox7.Items.Add("024"); comboBox7.Items.Add("048"); comboBox7.Items.Add("072");
            comboBox7.Items.Add("096"); comboBox7.Items.Add("120"); comboBox7.Items.Add("144"); comboBox7.Items.Add("168");
            comboBox7.Items.Add("192"); comboBox7.Items.Add("216"); comboBox7.Items.Add("240");

            comboBox3.Text = "000";
            comboBox7.Text = "024";

            // Both pickers come from the same value, so their difference is exactly 31 days and
            // button4_Click scores 31 days by default.
            dateTimePicker2.Value = DateTime.Now;
            dateTimePicker2.Value = dateTimePicker2.Value.AddDays(-1);
            dateTimePicker1.Value = dateTimePicker2.Value.AddDays(-31);
        }

        /// <summary>
        /// Without the ini file the tables stay null and comboBox1 stays empty, so no group can be
        /// selected.
        /// </summary>
        private void nwpAnalysisData_Load(object sender, EventArgs e)
        {
            if (!File.Exists(deploymentPath + "\\nwpcredit.ini")) return;

            int ntmp=0;
            IniFile ini = new IniFile(deploymentPath+"\\nwpcredit.ini");
            string str_section1="多模式资料集成", str_key1="预设组数", str_key2="";
            str_key1 = ini.ReadString(str_section1, str_key1, "");

            // The group count key must hold an integer; an empty or non-numeric value makes
            // Convert.ToInt32 throw. At most 100 groups and 100 directories per group fit the
            // tables.
            int mNum = Convert.ToInt32(str_key1);
            int fileN = 100;
            nwpPath = new string[fileN, fileN];
            nwpPath500 = new string[fileN, fileN];
            level = new string[fileN, fileN];
            element = new string[fileN, fileN];
            nwpPathNum = new int[fileN];
            groupName = new string[fileN];
            comboBox1.Items.Clear();
            for (int j = 0; j < mNum; j++)
            {
                groupName[j] = ini.ReadString(str_section1, "组" + (j + 1).ToString().Trim() + "名称", "");
                str_key1 = ini.ReadString(str_section1, "目录数-组" + (j + 1).ToString().Trim(), "");
                nwpPathNum[j] = Convert.ToInt32(str_key1);
                for (int i = 0; i < nwpPathNum[j]; i++)
                {
                    // Each entry is comma-separated: first field the directory, second-to-last the
                    // element, last the level. Example: "D:\m1,h,500" gives path D:\m1, element h,
                    // level 500; a single field "D:\m1" puts D:\m1 in all three, because both
                    // indexes fall to 0.
                    str_key2 = ini.ReadString(str_section1, "组" + (j + 1).ToString().Trim() + "资料目录" + (i + 1).ToString().Trim(), "");
                    string[] sstr = System.Text.RegularExpressions.Regex.Split(str_key2, ",");
                    ntmp = sstr.Length;
                    nwpPath[j, i] = sstr[0].Trim();
                    element[j, i] = sstr[Math.Max(ntmp - 2, 0)].Trim();
                    level[j, i] = sstr[ntmp - 1].Trim();
                    
                }
                comboBox1.Items.Add(groupName[j]);
            }

            // Replaces the verification run hours and lead times; two-digit leads such as "12" are
            // padded to "012" when button4_Click builds file names.
            comboBox2.Items.Clear();
            comboBox2.Items.Add("08"); comboBox2.Items.Add("14"); comboBox2.Items.Add("20"); comboBox2.Items.Add("02");

            comboBox3.Items.Clear();
            comboBox3.Items.Add("00"); comboBox3.Items.Add("12"); comboBox3.Items.Add("24"); comboBox3.Items.Add("36");
            comboBox3.Items.Add("48"); comboBox3.Items.Add("60"); comboBox3.Items.Add("72"); comboBox3.Items.Add("96");
            comboBox3.Items.Add("120"); comboBox3.Items.Add("144"); comboBox3.Items.Add("168"); comboBox3.Items.Add("192");
            comboBox3.Items.Add("216"); comboBox3.Items.Add("240");

        }

        /// <summary>
        /// Fills listBox1 with the group's directories and resets the weights to equal shares, both
        /// in jichengCo and as text in textBox1.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentGroup = comboBox1.SelectedIndex;
            if (currentGroup > -1)
            {
                listBox1.Items.Clear();
                for (int k = 0; k < nwpPathNum[currentGroup]; k++)
                {
                    listBox1.Items.Add(nwpPath[currentGroup, k]);
                }
                // Sets equal starting weights, which 相关系数权重 shows until 计算 replaces them.
                jichengCo = new float[nwpPathNum[currentGroup]];
                for (int k = 0; k < nwpPathNum[currentGroup]; k++)
                {
                    jichengCo[k] = 1f / nwpPathNum[currentGroup];
                }
            }

            // Equal shares as text, e.g. four directories give "0.25,0.25,0.25,0.25"; an empty
            // list leaves textBox1 empty.
            textBox1.Text = "";
            if (listBox1.Items.Count <= 0) return;
            string ss = (1F / listBox1.Items.Count).ToString();
            for (int i = 0; i < listBox1.Items.Count - 1; i++)
            {
                textBox1.Text += ss + ",";
            }
            textBox1.Text += ss;
        }

        /// <summary>
        /// Runs the weighted mean and, when the file is written, sends its path with message type
        /// "dataready".
        /// </summary>
        unsafe private void button1_Click(object sender, EventArgs e)
        {
            if (aveCaculate())
                FireUIMessage("dataready", Application.StartupPath + "\\modual\\nwpcredit\\nwpense.txt");
            else
                MessageBox.Show("无法计算，请检查文件是否存在");
        }

        /// <summary>
        /// Resamples a grid returned by readMicaps4 (values from offset 11, row by row with isiz
        /// values per row) onto longitudes 0 to 357.5 east and latitudes 90 to 0, each in
        /// 2.5-degree steps. Output index is column i plus 144 times row j.
        /// </summary>
        public static unsafe float[] biInterpolation(float* griddata, int isiz, int jsiz, float slon, float slat, float lonInter, float latInter)
        {
            float curlo, curla;
            int ilon, jlat;
            // 5328 is 144 columns times 37 rows.
            float[] interpgrid = new float[5328];

            // A source that is already 144x37 is copied straight across only when its origin and
            // steps match the target. With any other origin or step it is interpolated below.
            if (isiz == 144 && jsiz == 37)
            {
                if (slon == 0.0f && slat == +90.0f && latInter == -2.5f && lonInter == 2.5F)
                {
                    for (int ic = 0; ic < 5328; ic++)
                    {
                        interpgrid[ic] = *(griddata + ic + 11);
                    }
                    return interpgrid;
                }
            }

            for (int i = 0; i < 144; i++)
            {
                curlo = (float)(i * 2.5);
                for (int j = 0; j < 37; j++)
                {
                    curla = (float)(90.0 - j * 2.5);
                    // Truncation picks the cell's first column and row. Example: slat 90, latInter
                    // -2.5 and curla 85 give jlat 2; a source running south keeps jlat positive
                    // because both numerator and step are negative.
                    ilon = (int)((curlo - slon) / lonInter);
                    jlat = (int)((curla - slat) / latInter);
                    // Points whose surrounding cell falls outside the source block are set to
                    // 999999, as are points west or east of the source's columns.
                    if (jlat * isiz + ilon < 0 || (jlat + 1) * isiz + ilon + 1 > isiz * jsiz || curlo < slon || curlo > slon + lonInter * (isiz - 1))
                    {
                        interpgrid[i + 144 * j] = 999999;
                        continue;
                    }
                    // retlon and retlat are the fractional position inside the cell, in units of
                    // one step. Example: curlo 5.0, slon 0, step 1.0 gives ilon 5, retlon 0; a
                    // step of 2.0 gives ilon 2, retlon 0.5.
                    float retlon = curlo - (slon + lonInter * ilon), retlat = curla - (slat + latInter * jlat);
                    retlon = retlon / lonInter;
                    retlat = retlat / latInter;
                    // vtmp1 blends the two columns on row jlat, vtmp2 the same columns on row
                    // jlat+1, then vtmp blends the two rows by retlat.
                    float vtmp1 = retlon * *(griddata + 11 + ilon + 1 + jlat * isiz) + (1 - retlon) * *(griddata + 11 + ilon + jlat * isiz),
                        vtmp2 = retlon * *(griddata + 11 + ilon + 1 + (jlat + 1) * isiz) + (1 - retlon) * *(griddata + 11 + ilon + (jlat + 1) * isiz);
                    float vtmp = retlat * vtmp2 + (1 - retlat) * vtmp1;
                    interpgrid[i + 144 * j] = vtmp;
                }
            }
            return interpgrid;
        }

        /// <summary>
        /// Builds the weighted mean of every model's grid for the chosen run and lead time, and
        /// writes it to nwpense.txt. It returns false on a bad weight count, an empty list, no
        /// model file read or a failure to create the file.
        /// </summary>
        unsafe private bool aveCaculate()
        {
            int i;
            float[] w = new float[listBox1.Items.Count];
            // The code treats sp[0] as the number of weights and sp[1] onward as the weights, so
            // the count has to equal the number of listed directories.
            string[] sp = nwpCreTestFormat.ToStringArray(textBox1.Text);
            if (Convert.ToInt32(sp[0]) != listBox1.Items.Count)
            {
                MessageBox.Show("错误数目" + sp[0] + "  " + textBox1.Text);
                return false;
            }
            float tsum = 0;
            for ( i = 0; i < Convert.ToInt32(sp[0]); i++)
            {
                w[i] = Convert.ToSingle (sp[i + 1]);
                tsum += w[i];
            }
            // Weights are scaled to sum to 1, e.g. "1,1,2" becomes 0.25, 0.25, 0.5.
            if (tsum != 1F)
            {
                for ( i = 0; i < Convert.ToInt32(sp[0]); i++)
                {
                    w[i] = w[i] / tsum;
                }
            }

            int forCnt = listBox1.Items.Count;
            if (listBox1.Items.Count < 1)return false;

            int[] xsiz = new int[forCnt],
                  ysiz = new int[forCnt];
            float[] slo = new float[forCnt],
                    sla = new float[forCnt],
                    xinter = new float[forCnt],
                    yinter = new float[forCnt];
            float[] mod5p;
            float[] gridcon = new float[5328];
            float[] wcon = new float[5328];
            int allNum = 0;

            // The run date comes from dateTimePicker4, the run hour from comboBox6 and the lead
            // from comboBox7, not from the verification box.
            DateTime c_start = dateTimePicker4.Value;
            string day, hour;
            day = c_start.ToString("yyMMdd");
            hour = comboBox6.Text;
            string lead = comboBox7.Text;
            // A lead of "24" becomes "024" and "6" becomes "006" so it matches three-digit file
            // extensions.
            if (lead.Length == 1) lead = "00" + lead;
            if (lead.Length == 2) lead = "0" + lead;

            for (int k = 0; k < forCnt; k++)
            {
                string fnGen = listBox1.Items[k].ToString();
                // The file name is yyMMdd plus the run hour, then the lead as the extension; for
                // example 24050120.024 for 1 May 2024, run 20, lead 24.
                fnGen = fnGen + @"\" + day + hour + "." + lead;
                if (File.Exists(fnGen))
                {
                    float* mic4 = readMicaps4(fnGen);
                    // A negative first header value marks a read failure. The model is skipped, so
                    // it adds nothing to gridcon nor to the weight the mean is divided by.
                    if (*(mic4) < 0)
                    {
                        if(!GlobalRes.noMessageBox)
                        MessageBox.Show("初始分析场文件不存在！");
                        continue;
                    }
                    // Header values copied from the fixed offsets listed at the import
                    // declaration.
                    xsiz[k] = (int)(*(mic4 + 1));
                    ysiz[k] = (int)(*(mic4 + 2));
                    slo[k] = *(mic4 + 3);
                    sla[k] = *(mic4 + 4);
                    xinter[k] = *(mic4 + 7);
                    yinter[k] = *(mic4 + 8);
                    mod5p = biInterpolation(mic4, xsiz[k], ysiz[k],
                        slo[k], sla[k], xinter[k], yinter[k]);
                    for (i = 0; i < 5328; i++)
                    {
                        // Points marked 999999 lie outside this model's grid and are left out;
                        // wcon sums the weight that reached each point.
                        if (mod5p[i] == 999999) continue;
                        gridcon[i] += mod5p[i] * w[k];
                        wcon[i] += w[k];
                    }
                    // Counts models that were read; if none was, no file is written.
                    allNum++;
                }
                else
                {
                    if(GlobalRes.micapsLog!=null)
                    GlobalRes.micapsLog.WriteLine("LOG_82_文件不存在" + fnGen);
                }
            }
            if (allNum > 0)
            {
                for (i = 0; i < 5328; i++)
                {
                    // Dividing by the weight that reached each point keeps the mean right where
                    // some models are missing. Example: weights 0.5 and 0.5 with one model absent
                    // at a point give 0.5*v/0.5 = v; a point no model reached stays 999999.
                    gridcon[i] = wcon[i] > 0 ? gridcon[i] / wcon[i] : 999999;
                }
            }
            else
                return false;
            StreamWriter w2;
            try{
                // The file goes under ApplicationBase; failing to create it returns false.
                w2 = File.CreateText(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\modual\\nwpcredit\\nwpense.txt");
                w2.AutoFlush = true;
            }
            catch(Exception)
            {
                w2 =null;
            }
            if (w2 == null) return false;
            // Two fixed header lines come before the values and do not change with the models
            // read.
            w2.WriteLine("diamond 4 CeshiData " );
            w2.WriteLine("     6     8     2     0    96    50   2.5  -2.5   0.0 357.5    90     0   144    37     4   480   608     0   0 ");
            for (i = 0; i < 5328; i++)
            {
                w2.Write(" {0} ", gridcon[i]);
                // True when i is a multiple of 10, including 0, so the first row holds one value
                // and later rows ten each.
                if (i / 10d == i / 10)
                {
                    w2.WriteLine(" ");
                }
            }
            w2.Close();
            return true;
        }

        /// <summary>
        /// Public wrapper around the native readMicaps4.
        /// </summary>
        public unsafe float* readMicaps4Data(string filename)
        {
            return readMicaps4(filename);
        }

        /// <summary>
        /// Scores each model of the current group once per day from dateTimePicker1 up to
        /// dateTimePicker2. The lead-time forecast is correlated with the .000 analysis valid
        /// leadHours after the run, then averaged per model.
        /// </summary>
        unsafe private void button4_Click(object sender, EventArgs e)
        {
            // Called before each scoring run, since calAnoCor reads C_nwpCredibility.climateH500.
            C_nwpCredibility.readClimate();
            TimeSpan ts3 = dateTimePicker2.Value - dateTimePicker1.Value;
            int days = (int)ts3.TotalDays;
            // days is the whole number of days between the two pickers; nothing is scored
            // without a day or a listed model.
            if (days < 1 || listBox1.Items.Count < 1) return;
            // Both score arrays are reallocated on every click, sized to the current group and the
            // day count.
            anomean = new float[nwpPathNum[currentGroup]];
           ano = new float[nwpPathNum[currentGroup], days];
            
            listBox2.Items.Clear();
            float[] gdata1, gdata2;
            float nwprmse;
            int imonth;
            DateTime saveTime;
            DateTime applyTime;
            int leadHours ;//资料内插时段
             // The lead must be numeric; a non-numeric entry such as the initial "预报时效" makes
             // Convert.ToInt32 throw.
             leadHours = Convert.ToInt32 (comboBox3.Text);
             // The verifying analysis is the one valid leadHours after the run. Example: run 20
             // with lead 36 is checked against the analysis of 08 two days later.
            saveTime = dateTimePicker1.Value;
            for (int j = 0; j < days; j++)//j天数
            {
                for (int i = 0; i < nwpPathNum[currentGroup]; i++)//i模式数
                {
                    imonth = saveTime.Month - 1;
                    gdata1 = gdata2 = null;
                    string filestr;
                    string day, hour, lead;
                    day = saveTime.ToString("yyMMdd");
                    hour = comboBox2.Text.Trim ();
                    lead = comboBox3.Text.Trim ();
                    if (lead.Length == 1) lead = "00" + lead;
                    if (lead.Length == 2) lead = "0" + lead;
                    filestr = listBox1.Items[i].ToString();
                    // Forecast file for the run day, e.g. 24050120.036 for run 20 with lead 36.
                    filestr = filestr + @"\" + day + hour + "." + lead;
                    // If a file is missing or unreadable, gdata1 or gdata2 stays null and the model
                    // gets no score that day.
                    if (File.Exists(filestr))
                    {
                        float* mic4 = readMicaps4(filestr);
                        if (*(mic4) < 0)
                        {
                            if (!GlobalRes.noMessageBox)
                                MessageBox.Show("初始分析场文件不存在！");
                        }
                        else
                        {
                            gdata1 = biInterpolation(mic4, (int)(*(mic4 + 1)), (int)(*(mic4 + 2)),
                                *(mic4 + 3), *(mic4 + 4), *(mic4 + 7), *(mic4 + 8));
                        }
                    }
                    else
                    {
                        if (GlobalRes.micapsLog != null)
                            GlobalRes.micapsLog.WriteLine("LOG_82_文件不存在" + filestr);
                    }
                    applyTime = saveTime.Date.AddHours(Convert.ToInt32(hour) + leadHours);
                    day = applyTime.ToString("yyMMdd");
                    hour = applyTime.ToString("HH");
                    filestr = listBox1.Items[i].ToString();
                    // Verifying analysis uses the .000 file of the same model directory.
                    filestr = filestr + @"\" + day + hour + ".000";
                    if (File.Exists(filestr))
                    {
                        float* mic4 = readMicaps4(filestr);
                        if (*(mic4) < 0)
                        {
                            if (!GlobalRes.noMessageBox)
                                MessageBox.Show("初始分析场文件不存在！");
                        }
                        else
                        {
                            gdata2 = biInterpolation(mic4, (int)(*(mic4 + 1)), (int)(*(mic4 + 2)),
                               *(mic4 + 3), *(mic4 + 4), *(mic4 + 7), *(mic4 + 8));
                        }
                    }
                    else
                    {
                        if (GlobalRes.micapsLog != null)
                            GlobalRes.micapsLog.WriteLine("LOG_82_分析场文件不存在" + filestr);
                    }
                    // imonth is the month of the start date, from 0 as climateH500's months are.
                    ano[i, j] = gdata1 == null || gdata2 == null ? float.NaN : calAnoCor(0, 90, 144, 37, imonth,
                        gdata1, gdata2, out nwprmse);
                }
                // Moves to the next run day; the date always starts from dateTimePicker1 and
                // advances one day per outer loop.
                saveTime = saveTime.AddDays(1);
            }
            // Averages only scored days; a model with no scored day ends with 0 divided by 0,
            // which is NaN in float arithmetic.
            for (int i = 0; i < nwpPathNum[currentGroup]; i++)
            {
                anomean[i] = 0;
                int scored = 0;
                for (int j = 0; j < days; j++)
                {
                    if (float.IsNaN(ano[i, j])) continue;
                    anomean [i]+= ano[i,j];
                    scored++;
                }
                anomean[i] = anomean[i] / scored;
                listBox2.Items.Add(anomean[i].ToString ());
            }
            // Example: means 0.6, 0.8 and 0.6 sum to 2.0, giving weights 0.3, 0.4 and 0.3.
            float vsum = 0;
            float[] w=new float[nwpPathNum[currentGroup]];
            for (int i = 0; i < nwpPathNum[currentGroup]; i++)
            {
                vsum += anomean[i];
            }
            for (int i = 0; i < nwpPathNum[currentGroup]; i++)
            {
                // Weights are proportional to mean anomaly correlation. They are kept in
                // jichengCo, which 相关系数权重 writes into textBox1.
                w[i] = anomean[i] / vsum;
            }
            // Replaces the weights in memory only; textBox1 changes when 相关系数权重 is checked or
            // unchecked.
            jichengCo = w;
        }

        /// <summary>
        /// Anomaly correlation of forecast and analysis against monthly climate, over a fixed box.
        /// The box is fixed, so slon, slat, isiz and jsiz have no effect. nwprmse
        /// returns the root mean square difference over the same points.
        /// </summary>
        unsafe private float calAnoCor(float slon, float slat, float isiz, float jsiz, 
            int imonth,float[] gridF,float[] gridA ,out float nwprmse )
        {
            float det = 0;
            float goo, aa, bb;
            float[] gridFC = new float[5328];
            float[] gridAC = new float[5328];
            int II, JJ;
            int IIstart = (int)(slon / 2.5);
            int JJstart = (int)((90 - slat) / 2.5);
            int iis,jjs;

            // Box from 60 to 150 east and 60 to 20 north gives IIstart 24, iis 36, JJstart 12 and
            // jjs 16, so columns 24 to 59 and rows 12 to 27, 576 points.
            float lon1=60,lon2=150;
            float lat1=60,lat2=20;

                IIstart = (int)(lon1 / 2.5);
                JJstart = (int)((90 - lat1) / 2.5);
                iis = (int)((lon2 - lon1) / 2.5);
                jjs = Math.Abs((int)((lat1 - lat2) / 2.5));

            int Nwp = 0;float aa1=0,bb1=0;
            nwprmse = 0;
            // First pass sums both anomalies from climate to get their box means, and the squared
            // forecast-minus-analysis differences for the root mean square.
            for (JJ = JJstart; JJ < JJstart + jjs; JJ++)
            {
                for (II = IIstart; II < IIstart + iis; II++)
                {
                    // climateH500 is indexed [month, column, row], while the grids are flat with
                    // 144 values per row.
                    aa1 += gridF[II + 144 * JJ]-C_nwpCredibility .climateH500 [imonth,II,JJ];
                    bb1 += gridA[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ];
                    
                    nwprmse = nwprmse + (gridF[II + 144 * JJ] - gridA[II + 144 * JJ]) * (gridF[II + 144 * JJ] - gridA[II + 144 * JJ]);
                    Nwp = Nwp + 1;
                }
            }
            nwprmse = (float)Math.Sqrt(nwprmse / Nwp);

            aa1 /= Nwp;
            bb1 /= Nwp;
            goo = 0;
            aa = 0;
            bb = 0;
            // Second pass stores each anomaly with its box mean removed in gridFC and gridAC.
            for (JJ=JJstart;JJ<JJstart + jjs;JJ++)
                for (II=IIstart;II< IIstart + iis;II++)
                {
                    goo += (gridF[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ]  -aa1) 
                        * (gridA[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - bb1);
                    aa += (gridF[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - aa1) 
                        * (gridF[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - aa1);
                    bb += (gridA[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - bb1) 
                        * (gridA[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - bb1);
                    gridFC[JJ * 144 + II] = gridF[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - aa1;
                    gridAC[JJ * 144 + II] = gridA[II + 144 * JJ] - C_nwpCredibility.climateH500[imonth, II, JJ] - bb1;
                }

            // The sums are cleared and rebuilt from gridFC and gridAC in the third pass, which
            // gives the values used below.
            goo = 0;
            aa = 0;
            bb = 0;
            for (JJ = JJstart; JJ < JJstart + jjs; JJ++)
                for (II = IIstart; II < IIstart + iis; II++)
                {
                    goo += gridFC[JJ * 144 + II] * gridAC[JJ * 144 + II];
                    aa += gridFC[JJ * 144 + II] * gridFC[JJ * 144 + II];
                    bb += gridAC[JJ * 144 + II] * gridAC[JJ * 144 + II];
                }

            // Correlation of the centred anomalies, between -1 and 1.
            det = (float)(goo / Math.Sqrt(aa * bb));
            return det;
        }

        /// <summary>
        /// Runs on both check and uncheck and writes equal shares, e.g. three directories give
        /// "0.3333333,0.3333333,0.3333333".
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            textBox1.Text = "";
            if (listBox1.Items.Count <= 0) return;
            string ss = (1F / listBox1.Items.Count).ToString();
            for (int i = 0; i < listBox1.Items.Count - 1; i++)
            {
                textBox1.Text += ss + ",";
            }
            textBox1.Text += ss;
        }

        /// <summary>
        /// Runs on both check and uncheck; writes jichengCo as comma-separated values, the equal
        /// shares from group selection until the 计算 button replaces them.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (jichengCo != null)
                textBox1.Text = string.Join(",", jichengCo);
        }
    }
}
