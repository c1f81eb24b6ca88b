// Stand-in for the host workstation's plug-in interface: the types the plug-in uses from the host,
// with only the members it calls. The host's map renderer is not rebuilt here.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>Message a plug-in raises to the host: a type and a file path.</summary>
    public delegate void UIMessage(string type, string param);

    /// <summary>Base of a plug-in that claims data files for the host.</summary>
    public abstract class TestFormatClass
    {
        public string deployPath;
        public string registeredName;

        public abstract string TestFormatByFileName(string filename);
        public abstract string TestFormatByXmlFlag(string xmlFlag);
        public abstract string TestFormatByHeader(string header);
    }

    /// <summary>What the host calls on a plug-in that adds user interface.</summary>
    public interface IUserMessageHandler
    {
        event UIMessage createdMessages;
        bool CreateUIMessage { get; }
        C_Map Map { get; set; }
        void InitializedUI(C_Map map0, Panel viewArea, MenuStrip ms, ToolStrip ts, ref ArrayList userAddedTool);
        void Resize(int width, int height);
        void MapMessageHandler(C_Map map0, int mouseId, int actionId, int KEYStatus, Point scrPos, PointF lonlat, ArrayList objectsOnGraphic);
    }

    /// <summary>The host's map; only its view control is used.</summary>
    public class C_Map
    {
        public C_Map(Control viewWidget)
        {
            ViewWidget = viewWidget;
        }

        public Control ViewWidget { get; private set; }
    }

    /// <summary>The toolbar buttons a plug-in registers under its name.</summary>
    public class UserAddedToolButtons
    {
        public string RegisteredName;
        public ToolStripButton[] AddedButtons;
    }

    /// <summary>The host's shared settings.</summary>
    public static class GlobalRes
    {
        public static bool popFormDisplayAlone = false;
        public static bool popFormDisplayScn2 = false;
        public static Screen[] screens = Screen.AllScreens;
        public static int screenNum = screens.Length;
        public static bool noMessageBox = false;
        public static TextWriter micapsLog = null;
    }
}

namespace TestFormat
{
    /// <summary>Base of a chart layer that reads a data file.</summary>
    public abstract class C_ChartBase
    {
        public string cb_filename;
        public int cb_fileType;

        public abstract int Z_Order { get; set; }
        public abstract void AddLayer(ArrayList list);
        public abstract object GetPropertyInstance();
        public abstract string Description();
        public abstract void Draw(MICAPS.CONTOUR.GLGraphics pDC);
        public abstract DateTime NextDateTime();
        public abstract DateTime PreviousDateTime();
        public abstract string ReadXmlFile(string filename);
        public abstract string ReadFile(string filename);
        public abstract string ReadDB(object obj);
    }

    /// <summary>Base of a chart layer's properties.</summary>
    public class C_ChartBase_Property
    {
    }
}

namespace MICAPS.CONTOUR
{
    /// <summary>The host's drawing surface; the renderer is not rebuilt.</summary>
    public class GLGraphics
    {
    }
}

namespace MICAPS.MainMDI
{
    /// <summary>A layer of the host's map and its drawing order.</summary>
    public class LayerZOrder
    {
        public object obj;
        public int zOrder;
    }
}
