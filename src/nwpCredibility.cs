/*
 * Checks numerical forecasts of a height field. It reads a control file, then works through each
 * day in its range, resampling MICAPS4 grids onto a 144×37 grid of 2.5° points covering 0–357.5E
 * and 90–0N. The initial analysis is interpolated to sounding stations and compared with their
 * observed heights, giving a mean absolute error and an RMSE. For each 24-hour lead, the forecast
 * is compared with the analysis valid at the same time by anomaly correlation against a monthly
 * climatology. The grid header fields filled by readMicaps4Data, the station array pNode and the
 * static climatology are shared state, so calls must follow the order used in calNwpCredibility,
 * which writes one result line per day to nwpcredit.txt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using TestFormat;
using MICAPS.CONTOUR;
using System.Runtime.InteropServices;
using System.IO;

using MICAPS.MainMDI;

namespace renvofen.micaps3
{
    /// <summary>
    /// One station record read by readHigh, plus the model values interpolate2StaFromNewGrid
    /// samples at it and the validity flag calRmse uses to pick stations.
    /// </summary>
    public class S_GK
    {
        public int ID;
        public float JD;
        public float WD;
        public float HB;
        public int LEV;
        public float GD;
        public float TT;
        public float DD;
        public float FF;        
        public float TH;
        public bool isValid;
        /// <summary>
        /// Filled by interpolate2StaFromNewGrid for types 1, 2 and 3 respectively.
        /// </summary>
        public float nmwHeight,nmwU,nmwV;
    }
    public class C_nwpCredibility : C_ChartBase
    {
        /// <summary>
        /// Longest lead in hours. ReadFile overwrites it, and calNwpCredibility steps through it in
        /// 24-hour increments, so at most ten leads (240 hours) fit the output slots.
        /// </summary>
        public int fcstHour = 24;
 
        /// <summary>
        /// Station count from the second header line of the sounding file; set to 0 when that file
        /// is absent.
        /// </summary>
        int totalStations = 0;
        /// <summary>
        /// After calRmse this holds the mean absolute height error over valid stations, and rmse
        /// holds the root mean square of the same differences.
        /// </summary>
        float sumError = 0;
        float rmse = 0;

        #region Dll声明

        /// <summary>
        /// Callers treat a negative first value as a missing file and a positive one as a valid
        /// header. readMicaps4Data reads values 1 to 8 as the header, and the pointer overload of
        /// biInterpolation reads grid values from offset 11.
        /// </summary>
        [DllImport("micapsBaseA.dll",CallingConvention = CallingConvention.StdCall)]
        public  static unsafe extern float* readMicaps4(string filename);

        #endregion;
        /// <summary>
        /// Written into grid points that fall outside the source grid; a station height equal to it
        /// is also skipped.
        /// </summary>
        protected const int NO_DATA = 999999;
        /// <summary>
        /// Fills whole grids when a source file or array is missing; a station height equal to it
        /// is treated as absent.
        /// </summary>
        protected const int NO_DATA2 = 9999;
        /// <summary>
        /// Static, so Z_Order reads and writes one value shared by every instance.
        /// </summary>
        protected static int z_order = 81;//默认为81

        public C_nwpCredibility()
        {
           state = true;
           property = new C_Credit_Property();
           
        }
        ~C_nwpCredibility()
        {
        }

        public override int Z_Order
        {
            get
            {
                return z_order;
            }
            set
            {
                z_order = value;
            }
        }

        public override void AddLayer(ArrayList list)
        {
            LayerZOrder lzo = new LayerZOrder();
            lzo.obj = this;
            // Uses the literal 81 rather than z_order, so a changed Z_Order does not affect the
            // layer order set here.
            lzo.zOrder = 81;           
            list.Add(lzo);
        }

        //获得具体图形对象属性
        public override object GetPropertyInstance()
        {
            return property;
        }
        //对象描述
        public override string Description()
        {

            return "检验 ";
        }

        //绘制函数
        public override void Draw(GLGraphics pDC)
        {           
            if (!state) ;
        }
        /// <summary>
        /// Integer division on size centres the circle only to the nearest pixel; a size of 5
        /// offsets the corner by 2.
        /// </summary>
        public void drawTCSymbol(Graphics pDC, float x, float y, Pen pen, int size)
        {
            pDC.FillEllipse(new SolidBrush(pen.Color),
                x - size / 2, y - size / 2, size, size);
        }
        #region 外部直接调用函数
        public override DateTime NextDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override DateTime PreviousDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string ReadXmlFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        /// <summary>
        /// 读空间文件
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        ///
        public override string ReadFile(string filename)
        {
            // Reads six lines of a control file: a skipped title, start time, end time, grid
            // directory, longest lead and sounding directory. It then runs the whole verification,
            // so it returns only after every day is processed. Each time line is split into
            // tokens, and fields 1 to 4 give year since 2000, month, day and hour.
            StreamReader sr=null;
            try
            {
                sr = new StreamReader(File.OpenRead(filename), System.Text.Encoding.Default);
            }
            catch (Exception e)
            {
                // Only opening the file is guarded; a short or malformed control file throws from
                // the parsing below.
                return "File Not Exist";
            }                               

            cb_filename = filename;
            cb_fileType = -1;
            string str;

            
                //第一行，掠过
                str = sr.ReadLine();
                
                //第二行，起始时间
                str = sr.ReadLine();
                string[] strs = nwpCreTestFormat.ToStringArray(str);                

                startDt = new DateTime(Convert.ToInt32(strs[1]) + 2000,
                Convert.ToInt32(strs[2]), Convert.ToInt32(strs[3]), Convert.ToInt32(strs[4]), 0, 0);

                //第三行,结束时间
                str = sr.ReadLine();
                strs = nwpCreTestFormat.ToStringArray(str);                
                endDt = new DateTime(Convert.ToInt32(strs[1]) + 2000,
                Convert.ToInt32(strs[2]), Convert.ToInt32(strs[3]), Convert.ToInt32(strs[4]), 0, 0);

                //第四行数据存放路径
                str = sr.ReadLine();
                dataPath = str.Trim();

               //时效
                fcstHour = Convert.ToInt32(sr.ReadLine().Trim());

                str = sr.ReadLine();
                highPath = str.Trim();
                sr.Close();
                calNwpCredibility();
                return "Sucess";
        }

        public override string ReadDB(object obj)
        {
            return "not implemented";
        }
        #endregion

        #region 变量声明
        private C_Credit_Property property;//对象属性类
        private string filename;//气象数据文件路径
        private DateTime dataDT;//数据时间
        private bool state;//true为正在播放，false为结束
        private string validTime;
        public DateTime startDt;
        public DateTime endDt;
        public string dataPath;        
        #endregion

        //以下变量来自气象数据文件
        #region 气象数据文件对应变量

        int oisiz, ojsiz;
        int isiz, jsiz;

        float oslat, oslon, oelat, oelon;
        float olonInter, olatInter;

        float slat, slon, elat, elon;
        float lonInter, latInter;

        #endregion;

        /// <summary>
        /// Resamples a native MICAPS4 buffer onto the fixed 144×37 grid, where i runs over
        /// longitude 0 to 357.5E and j over latitude 90 to 0N, both at 2.5°. The result is stored
        /// row-major as j*144+i. Source values are read from offset 4+7 past the buffer start, and
        /// each target point is bilinear in the source cell around it.
        /// </summary>
        public static unsafe float[] biInterpolation(float* griddata,
            int isiz, int jsiz,
            float slon, float slat,
            float lonInter, float latInter)
        {
            float xo, yo, x1, y1;
            int i0, j0;
            float[] newdata = new float[144 * 37];
            if (isiz == 144 && jsiz == 37)
            {
                // When the source already is that grid, the values are copied without
                // interpolation.
                if (slon == 0 && slat == 90 && latInter == -2.5 && lonInter == 2.5)
                {//插值到0～90N ,0～357.5E 网格点
                    for (int i = 0; i < 144 * 37; i++)
                        newdata[i] = griddata[i + 4 + 7];
                    return newdata;
                }
            }
            for (int i = 0; i < 144; i++)
            {
                xo = i * 2.5f;
                for (int j = 0; j < 37; j++)
                {
                    yo = 90f - j * 2.5f;

                    // Cell indices are counted from the source origin. For example, slon 60,
                    // lonInter 1 and xo 62.5 give i0 2 and later x1 0.5; slat 60, latInter -1 and
                    // yo 57.5 give j0 2 and y1 0.5.
                    i0 = (int)((xo - slon) / lonInter);
                    j0 = (int)((yo - slat) / latInter);

                    // Points west or east of the source longitudes, or whose flattened cell
                    // corners run before the start or past isiz*jsiz, get NO_DATA instead of a
                    // value.
                    if (j0 * isiz + i0 < 0 || (j0 + 1) * isiz + i0 + 1 > isiz * jsiz || xo < slon || xo > slon + lonInter * (isiz - 1))
                    {
                        newdata[j * 144 + i] = NO_DATA;
                        continue;
                    }

                    x1 = xo - (slon + lonInter * i0);
                    y1 = yo - (slat + latInter * j0);

                    x1 = (x1) / (lonInter);
                    y1 = (y1) / (latInter);


                    float temp1 = x1 * griddata[4 + 7 + i0 + 1 + j0 * isiz] + (1 - x1) * griddata[4 + 7 + i0 + j0 * isiz];//c[i0+1,j0],c[i0,j0]
                    float temp2 = x1 * griddata[4 + 7 + i0 + 1 + (j0 + 1) * isiz] + (1 - x1) * griddata[4 + 7 + (i0) + (j0 + 1) * isiz];//c[i0+1,j0+1],c[i0,j0+1]
                    // Blends the lower and upper source rows by the fractional latitude offset y1.
                    float temp = y1 * temp2 + (1 - y1) * temp1;
                    newdata[j * 144 + i] = temp;
                }
            }
            return newdata;
        }

        /// <summary>
        /// Same resampling for a plain array whose values start at index 0; a null array yields a
        /// grid filled with NO_DATA2.
        /// </summary>
        public static float[] biInterpolation(float[] griddata,
                    int isiz, int jsiz,
                    float slon, float slat,
                    float lonInter, float latInter)
        {
            float xo, yo, x1, y1;
            int i0, j0;
            float[] newdata = new float[144 * 37];
            if (griddata == null)
            {
                for (int i = 0; i < 144 * 37; i++)
                    newdata[i] = NO_DATA2;
                return newdata;
            }
            else
            {
                if (isiz == 144 && jsiz == 37)
                {
                    if (slon == 0 && slat == 90 && latInter == -2.5 && lonInter == 2.5)
                    {//插值到0～90N ,0～357.5E 网格点
                        for (int i = 0; i < 144 * 37; i++)
                            newdata[i] = griddata[i ];
                        return newdata;
                    }
                }
                
                for (int i = 0; i < 144; i++)
                {
                    xo = i * 2.5f;
                    for (int j = 0; j < 37; j++)
                    {
                        yo = 90f - j * 2.5f;

                        i0 = (int)((xo - slon) / lonInter);
                        j0 = (int)((yo - slat) / latInter);

                        if (j0 * isiz + i0 < 0 || (j0 + 1) * isiz + i0 + 1 > isiz * jsiz || xo < slon || xo > slon + lonInter * (isiz - 1))
                        {
                            newdata[j * 144 + i] = NO_DATA;
                            continue;
                        }

                        x1 = (xo - (slon + lonInter * i0)) / (lonInter);
                        y1 = (yo - (slat + latInter * j0)) / (latInter);

                        float temp1, temp2;

                        // When x1 is 0 the eastern neighbour is not read, so a point on the last
                        // source column (i0 = isiz-1) does not index into the next row.
                        if (x1 != 0)
                        {
                            temp1 = x1 * griddata[
                                (i0 + 1) + j0 * isiz] + (1 - x1) * griddata[(i0)+j0 * isiz];//c[i0+1,j0],c[i0,j0]
                            temp2 = x1 * griddata[
                                (i0 + 1) + (j0 + 1) * isiz] + (1 - x1) * griddata[(i0) + (j0 + 1) * isiz];//c[i0+1,j0+1],c[i0,j0+1]
                        }
                        else
                        {
                            temp1 = griddata[(i0) + j0 * isiz];//c[i0,j0]
                            temp2 = griddata[(i0) + (j0 + 1) * isiz];//c[i0,j0+1]
                        }

                        float temp = y1 * temp2 + (1 - y1) * temp1;
                        newdata[j * 144 + i] = temp;
                    }
                }
                return newdata;
            }
        }


        /// <summary>
        /// Bilinearly samples a 144×37 grid from biInterpolation at each station and stores the
        /// result in the field chosen by type: 1 nmwHeight, 2 nmwU, 3 nmwV. Only stations strictly
        /// inside the bounds, with a GD other than 9999 or 999999, are marked valid. For type 1, a
        /// station whose GD differs from the sample by more than 15 is marked invalid again.
        /// </summary>
        public void interpolate2StaFromNewGrid(float[] grid, float slon, float elon,
                    float slat, float elat, int type)
        {
            int i, i0, j0;
            float xo, yo;
            float dk, dj, dj2;
            if (pNode == null)
            {
                return;
            }
            // Row length of the target grid; the cell formulas below assume its 0E and 90N origin
            // and its 2.5° steps.
            int isiz = 144;
            for (i = 0; i < pNode.Length; i++)
            {
                pNode[i].isValid = false;
                // JD is tested against the longitude bounds and WD against the latitude bounds.
                if (pNode[i].JD <= slon || pNode[i].JD >= elon)
                    continue;
                if (pNode[i].WD <= slat || pNode[i].WD >= elat)
                    continue;
                if (pNode[i].GD == NO_DATA2)//9999没有高度值
                    continue;
                if (pNode[i].GD == NO_DATA)//999999不能计算出值
                    continue;
                xo = pNode[i].JD;
                yo = pNode[i].WD;
                // For example, JD 116.5 and WD 40 give i0 = 46 with dk 0.6 and j0 = 20 with dj 0,
                // so the value is 0.4 of column 46 plus 0.6 of column 47 in row 20.
                i0 = (int)((xo - 0) / (2.5));
                j0 = (int)((yo - 90) / (-2.5));

                xo = xo / 2.5f;
                yo = (float)((yo - 90) / (-2.5));


                dk = xo - i0;
                dj = yo - j0;
                float temp1 = dk * grid[(i0 + 1) + (j0) * isiz] +
                    (1 - dk) * grid[(i0) + j0 * isiz];
                float temp2 = dk * grid[(i0 + 1) + (j0 + 1) * isiz] +
                    (1 - dk) * grid[(i0) + (j0 + 1) * isiz];
                dj2 = dj * temp2 + (1 - dj) * temp1;
                pNode[i].isValid = true;
                if (type == 1)
                    pNode[i].nmwHeight = dj2;
                if (type == 2)
                    pNode[i].nmwU = dj2;
                if (type == 3)
                    pNode[i].nmwV = dj2;
                // A station whose observed height is more than 15 away from the analysis is
                // dropped here, so calRmse leaves it out.
                if (type == 1 && Math.Abs(pNode[i].GD - dj2) > 15)
                {
                    pNode[i].isValid = false;
                }
            }
        }
        /// <summary>
        /// Monthly means, 12 × 144 × 73, indexed [month, longitude, latitude]; only the first 37
        /// latitude rows are filled. calAnoCor needs this loaded first.
        /// </summary>
        public static float[,,] climateH500 = null;
        /// <summary>
        /// Raw climatology of 36 periods, three per month, as read from the file and divided by 10.
        /// </summary>
        public static float[,,] climateHX500 = null;
        /// <summary>
        /// Loads the climatology once per process: a non-null climateHX500 makes later calls return
        /// at once. It also sets deployPath, the folder HGT_CLIX.BIN is read from.
        /// </summary>
        public static void readClimate()
        {
            if (climateHX500 == null)
            {
                climateH500 = new float[12, 144, 73];
                climateHX500 = new float[36, 144, 73];
            }
            else
                return;
            deployPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "/modual/nwpcredit";

            BinaryReader br = new BinaryReader(File.OpenRead(deployPath + "\\HGT_CLIX.BIN"), System.Text.Encoding.Default);
            // File order is period (month k, part k2), then latitude rows j, then 144 longitudes
            // per row.
            for (int k = 0; k < 12; k++)
            {
                for (int k2 = 0; k2 < 3; k2++)
                {
                    for (int j = 0; j < 73; j++)
                    {

                        for (int i = 0; i < 144; i++)
                        {
                            climateHX500[k * 3 + k2, i, j] = br.ReadSingle() / 10;
                        }
                    }
                }
            }
            // Each month is the mean of its three periods, computed only for the 37 rows the
            // working grid uses.
            for (int k = 0; k < 12; k++)
                for (int j = 0; j < 37; j++)
                    for (int i = 0; i < 144; i++)
                        climateH500[k, i, j] = (climateHX500[k * 3 + 0, i, j] + climateHX500[k * 3 + 1, i, j] +
                            climateHX500[k * 3 + 2, i, j]) / 3;
            br.Close();
        }

        public float anoRel()
        {
            return 0;
        }

        float[] nmwGrid;
        //读MICAPS4格式数据
        public unsafe float* readMicaps4Data(string filename)
        {
            // Copies the header of a valid buffer into the o* fields, which calNwpCredibility
            // passes to biInterpolation right after each read. A buffer with a non-positive first
            // value leaves those fields as they were from the previous file.
            float* grid = readMicaps4(filename);
            if (*grid > 0)
            {
                oisiz = (int)(*(grid+1));//网格的经向格点数
                ojsiz = (int)(*(grid + 2));//网格的纬向格点数
                oslon = *(grid + 3);//网格的起始经度
                oslat = *(grid + 4);//网格的起始纬度
                oelon = *(grid + 5);//网格的结束经度
                oelat = *(grid + 6);//网格的结束纬度        

                olonInter = *(grid + 7);//网格经向间距
                olatInter = *(grid + 8);//网格纬向间距
            }
            return grid;
        }
        /// <summary>
        /// Station records for the current day, rebuilt by readHigh and used by
        /// interpolate2StaFromNewGrid and calRmse.
        /// </summary>
        S_GK[] pNode = null;
        /// <summary>
        /// Parses a diamond 2 text file. In the first line, token 0 must be nonzero and tokens 1
        /// and 2 must be diamond and 2, otherwise pNode is left unchanged. Token 6 of the second
        /// line gives the station count, and each following line gives one station in fields 1 to
        /// 10.
        /// </summary>
        public void readHigh(string filename) 
        {            
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(File.OpenRead(filename), System.Text.Encoding.Default);
            }
            catch(Exception)
            {
                // A missing file leaves pNode as the caller set it, which calNwpCredibility has
                // just cleared to null.
                if (!GlobalRes.noMessageBox)
                    MessageBox.Show("文件不存在" + filename);
                return;
            }
            
            string line1,line2;
            line1 = sr.ReadLine();
            string[] strs = nwpCreTestFormat.ToStringArray(line1);
            if (Convert.ToInt32(strs[0]) == 0 || strs[1] != "diamond" || strs[2] != "2")
            {
                sr.Close();
                return;
            }
            line2 = sr.ReadLine();
            strs = nwpCreTestFormat.ToStringArray(line2);
            int year = Convert.ToInt32(strs[1]);
            if(year < 1000)
                year += 2000;
            totalStations = Convert.ToInt32(strs[6]);

            pNode = new S_GK[totalStations];

            for( int i = 0 ; i < totalStations ; i ++ )
            {
                string line;
                line = sr.ReadLine();

                strs = nwpCreTestFormat.ToStringArray(line); 

                pNode[i] = new S_GK();
                pNode[i].ID = Convert.ToInt32(strs[1]);
                pNode[i].JD = Convert.ToSingle(strs[2]);
                pNode[i].WD = Convert.ToSingle(strs[3]);
                pNode[i].HB = Convert.ToSingle(strs[4]);
                pNode[i].LEV = Convert.ToInt32(strs[5]);

                pNode[i].GD = Convert.ToSingle(strs[6]);

                pNode[i].TT = Convert.ToSingle(strs[7]);
                pNode[i].TH = Convert.ToSingle(strs[8]);
                pNode[i].DD = Convert.ToSingle(strs[9]);
                pNode[i].FF = Convert.ToSingle(strs[10]);
            }
            sr.Close();
        }
        /// <summary>
        /// Averages over stations with isValid set: sumError becomes the mean absolute difference
        /// between GD and nmwHeight, and rmse the square root of the mean squared difference. Both
        /// are zeroed first, so a null pNode leaves 0 and 0, while stations with none valid give
        /// 0/0, making both NaN. For example, differences 3 and -4 give sumError 3.5 and rmse
        /// sqrt(12.5) ≈ 3.54.
        /// </summary>
        public void calRmse()
        {
            int sum = 0;
            sumError = 0;
            rmse = 0;
            if (pNode == null)
                return;
            if (pNode.Length == 0)
            {

            }
            else
            {
                for (int i = 0; i < pNode.Length; i++)
                {
                    //更改了检验误差统计的方法！
                    if (pNode[i].isValid)
                    {
                        sumError += Math.Abs(pNode[i].GD-pNode[i].nmwHeight);
                        rmse += (pNode[i].GD-pNode[i].nmwHeight) * (pNode[i].GD-pNode[i].nmwHeight);
                        sum++;
                    }
                    
                }
                sumError /= sum;
                rmse =(float)( Math.Sqrt(rmse / sum));
            }

        }

        //算距平相关系数 (slon,slat是左上角点)
        public static float calAnoCor(float slon, float slat, float isiz, float jsiz, int imonth, float[] gridF, float[] gridA, out float nwprmse)
        {           
            // The region starts at column slon/2.5 and row (90-slat)/2.5 and spans isiz columns by
            // jsiz rows. calNwpCredibility passes 60, 60, 41, 17, giving columns 24–64 and rows
            // 12–28, that is 60–160E and 60–20N. nwprmse is the root mean square of forecast minus
            // analysis over that region. The result correlates the two anomaly fields, each taken
            // from the monthly climatology and centred on its regional mean.
            float anoCor;
            float[] anoGridF = new float[144 * 37];
            float[] anoGridA = new float[144 * 37];

            int i0 = (int)(slon/2.5);
            int j0 = (int)((90-slat) / 2.5);
            nwprmse = 0;
            int i, j;
            float sumF = 0, sumA=0;
            // First pass: regional mean anomalies and squared forecast–analysis differences.
            for (j = j0; j < j0 + jsiz; j++)
            {
                for (i = i0; i < i0 + isiz; i++)
                {
                    sumF += gridF[i + j * 144] - climateH500[imonth, i, j];
                    sumA += gridA[i + j * 144] - climateH500[imonth, i, j];
                    nwprmse += (gridF[i + j * 144] - gridA[i + j * 144]) * (gridF[i + j * 144] - gridA[i + j * 144]);
                }
            }
            nwprmse = (float)Math.Sqrt(nwprmse / (isiz * jsiz));
            sumF /= isiz * jsiz;
            sumA /= isiz * jsiz;
            float xy = 0, x2 = 0, y2 = 0;
            // Fills the centred anomaly grids, leaving points outside the region at 0. The sums
            // here are reset and recomputed from those grids below.
            for (j = j0; j < j0 + jsiz; j++)
            {
                for (i = i0; i < i0 + isiz; i++)
                {
                    xy += (gridF[i + j * 144] - climateH500[imonth, i, j]-sumF) *
                        (gridA[i + j * 144] - climateH500[imonth, i,j]-sumA);
                    x2 += (gridF[i + j * 144] - climateH500[imonth, i, j] - sumF)
                        * (gridF[i + j * 144] - climateH500[imonth, i, j] - sumF);
                    y2 += (gridA[i + j * 144] - climateH500[imonth, i, j] - sumA)
                        * (gridA[i + j * 144] - climateH500[imonth, i, j] - sumA);
                    anoGridF[j * 144 + i] = (gridF[i + j * 144] - climateH500[imonth, i, j] - sumF);
                    anoGridA[j * 144 + i] = (gridA[i + j * 144] - climateH500[imonth, i, j] - sumA);
                }
            }
            xy=0; x2=0; y2=0;
            for (j = j0; j < j0 + jsiz; j++)
            {
                for (i = i0; i < i0 + isiz; i++)
                {
                    xy += anoGridF[j * 144 + i] * anoGridA[j * 144 + i];
                    x2 += anoGridF[j * 144 + i] * anoGridF[j * 144 + i];
                    y2 += anoGridA[j * 144 + i] * anoGridA[j * 144 + i];
                }
            }
            // Both anomaly grids are written as MICAPS diamond 4 text to fixed files that every
            // call overwrites, so only the last lead's fields remain. A failed create just skips
            // the write.
            StreamWriter sw;
            try
            {
                sw = File.CreateText(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\nwpfc.txt");
                sw.AutoFlush=true;
            }
            catch (Exception e)
            {
                sw = null;
            }
            if (sw != null)
            {
                sw.WriteLine("diamond 4 CeshiData ");
                sw.WriteLine("     6     8     2     0    96    50   2.5  -2.5   0.0 357.5    90     0   144    37     4   -100   100     0   0 ");
                for (i = 0; i < 144 * 37; i++)
                {
                    sw.Write(" {0} ", anoGridF[i]);
                    // True when i is a multiple of 10, so a line break follows values 0, 10, 20
                    // and so on.
                    if (i / 10 == i / 10.0)
                        sw.WriteLine(" ");
                }
                sw.Close();
            }

            try
            {
                sw = File.CreateText(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\nwpac.txt");
                sw.AutoFlush = true;
            }
            catch (Exception e)
            {
                sw = null;
            }
            if (sw != null)
            {
                sw.WriteLine("diamond 4 CeshiData ");
                sw.WriteLine("     6     8     2     0    96    50   2.5  -2.5   0.0 357.5    90     0   144    37     4   -100   100     0   0 ");
                for (i = 0; i < 144 * 37; i++)
                {
                    sw.Write(" {0} ", anoGridA[i]);
                    if (i / 10 == i / 10.0)
                        sw.WriteLine(" ");
                }
                sw.Close();
            }
            // If either anomaly field is constant over the region, both x2*y2 and xy are 0 and the
            // result is NaN.
            anoCor = (float)(xy / Math.Sqrt((x2 * y2)));

            return anoCor;
        }

        /// <summary>
        /// Builds names of the form yyMMddHH plus a three-digit lead. The forecast name is dt's
        /// stamp with .NNN, and the initial and verifying analyses end in .000, the latter stamped
        /// at dt plus fcstHour. For example, a 48-hour lead gives .048 and a 6-hour lead .006.
        /// cliMomth is the month of that verifying time minus 1, a 0–11 index into climateH500.
        /// </summary>
        public void getFilenameFromDate(DateTime dt, int fcstHour, out string initFilename,
            out string fcstFilename, out string analysisFile, out int cliMomth)
        {
            initFilename = null;
            fcstFilename = null;
            analysisFile = null;
            string temp;
            temp = dt.ToString("yyMMddHH");
            string ffh = fcstHour.ToString().Trim();
            if (ffh.Length == 1)
                ffh = "00" + ffh;
            if (ffh.Length == 2)
                ffh = "0" + ffh;
            initFilename = temp + ".000";
            fcstFilename = temp + "." + ffh;
            DateTime dt2 = dt.AddHours(fcstHour);
            temp = dt2.ToString("yyMMddHH");
            analysisFile = temp + ".000";
            cliMomth = dt2.Month - 1;
        }

        public string highPath;

        /// <summary>
        /// Handles one day at a time, from startDt to endDt at the same hour. It resamples the
        /// initial analysis and checks it against soundings to set rmse and sumError. Then, for
        /// every 24-hour lead up to fcstHour, it compares forecast and verifying analysis by
        /// anomaly correlation. Each day writes rmse, sumError and ten correlation slots to
        /// nwpcredit.txt.
        /// </summary>
        public unsafe void calNwpCredibility()
        {
            readClimate();
            
            StreamWriter sw;
            try
            {
                sw = File.CreateText(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\nwpcredit.txt");
                sw.AutoFlush = true;
                
            }
            catch (Exception e)
            {
                sw = null;                
            }


            string filenameI, filenameF, filenameA;
            int month;
            float* fdataI,fdataF,fdataA;
            float anoCorF;
            float[] griddataI=null, griddataF=null, griddataA=null;
            float[] temp = new float[10];
            float[] tempRmse= new float[10];
            DateTime dt = startDt;
            for (dt = startDt; dt <= endDt; dt = dt.AddDays(1))
            {
                getFilenameFromDate(dt, 0, out filenameI, out filenameF, out filenameA, out month);
                fdataI = readMicaps4Data(dataPath + "\\" + filenameI);
                // A missing initial analysis shows a message but does not stop the day; the grid
                // is filled with 9999 instead.
                if (*fdataI < 0)
                {
                    if(!GlobalRes.noMessageBox)
                        MessageBox.Show("初始分析场文件不存在！");
                    griddataI = new float[144 * 37];
                    for (int i = 0; i < 144 * 37; i++)
                    {
                        griddataI[i] = NO_DATA2;
                    }
                }
                else
                {
                    griddataI = biInterpolation(fdataI,
                            oisiz, ojsiz, oslon, oslat, olonInter, olatInter);
                }
                // Cleared first, so a missing sounding file leaves no stations and calRmse reports
                // 0 and 0 for that day.
                pNode = null;
                if (File.Exists(highPath + "\\" + filenameI))
                {
                     readHigh(highPath + "\\" + filenameI);
                }
                else
                {
                    if(!GlobalRes.noMessageBox)
                        MessageBox.Show("探空文件不存在！");
                    totalStations = 0;
                }
                
                // The bounds 60–160E and 20–60N keep every station cell, including its +1
                // neighbours, inside the 144×37 grid.
                interpolate2StaFromNewGrid(griddataI, 60, 160, 20, 60, 1);
                calRmse();
                for (int i = 24; i <= fcstHour; i += 24)
                {
                    getFilenameFromDate(dt, i, out filenameI, out filenameF, out filenameA, out month);
                    fdataF = readMicaps4Data(dataPath + "\\" + filenameF);
                    // A missing forecast or verifying analysis ends the whole run and closes the
                    // output, so later days are not processed.
                    if (*fdataF < 0)
                    {
                        if(!GlobalRes.noMessageBox)
                        {
                            MessageBox.Show("没有资料" + dataPath + "\\" + filenameF);
                        }
                        if (sw != null)
                            sw.Close();
                        return ;
                    }
                    griddataF = biInterpolation(fdataF,
                               oisiz, ojsiz, oslon, oslat, olonInter, olatInter);

                    fdataA = readMicaps4Data(dataPath + "\\" + filenameA);

                      if (*fdataA < 0)
                      {
                          if(!GlobalRes.noMessageBox)
                          {
                              MessageBox.Show("没有资料" + dataPath + "\\" + filenameA);
                          }
                          if (sw != null)
                              sw.Close();
                          return ;
                      }
                      griddataA = biInterpolation(fdataA,
                               oisiz, ojsiz, oslon, oslat, olonInter, olatInter);

                    // Lead i fills slot i/24-1, so 72 hours fills slot 2; slots beyond fcstHour
                    // are never filled and stay 0.
                    anoCorF = calAnoCor(60, 60, 41, 17, month, griddataF, griddataA, out tempRmse[i / 24 - 1]);

                    temp[i / 24 - 1] = anoCorF;
                }
                if (sw != null)
                    sw.WriteLine("{0}  {1}  {2}  {3}  {4}  {5}  {6}  {7}  {8}  {9}  {10}  {11}",
                        rmse, sumError, temp[0], temp[1], temp[2], temp[3], temp[4],
                                temp[5], temp[6], temp[7], temp[8], temp[9]);
            }
            if (sw != null)
                sw.Close();
        }

        #region 探空数据文件对应变量
        /// <summary>
        /// Set by readClimate to the nwpcredit folder under the application base.
        /// </summary>
        public static string deployPath;
        #endregion
    }

    /// <summary>
    /// Returned by GetPropertyInstance; adds nothing to its base class.
    /// </summary>
    public class C_Credit_Property : C_ChartBase_Property
    {
        public C_Credit_Property()
        {

        }
    }
}
