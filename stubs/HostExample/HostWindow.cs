// Stand-in for the host workstation: a main window with a menu, a toolbar and a map view that loads
// the nwpcredit plug-in as the host does. The map renderer is not rebuilt: the view is a plain panel
// whose mouse position maps linearly to longitude 0..360 and latitude 90..-90.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using renvofen.micaps3;

namespace HostExample
{
    public class HostWindow : Form
    {
        public MenuStrip menu = new MenuStrip();
        public ToolStrip toolbar = new ToolStrip();
        public Panel view = new Panel();
        public C_Map map;
        public nwpCreTestFormat plugin = new nwpCreTestFormat();
        public ArrayList userAddedTool = new ArrayList();
        public ArrayList layers = new ArrayList();

        public HostWindow()
        {
            Text = "host";
            ClientSize = new Size(900, 600);
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            Controls.Add(toolbar);
            Controls.Add(menu);
            MainMenuStrip = menu;
            map = new C_Map(view);
            plugin.Map = map;
            plugin.createdMessages += (type, param) => Console.WriteLine(type + " " + param);
            plugin.InitializedUI(map, view, menu, toolbar, ref userAddedTool);
            view.MouseMove += (s, e) => plugin.MapMessageHandler(map, 0, 0, 0, e.Location,
                new PointF(360f * e.X / view.Width, 90f - 180f * e.Y / view.Height), null);
            view.Resize += (s, e) => plugin.Resize(view.Width, view.Height);
        }

        /// <summary>Hands a data file to the plug-in when it claims the file's first line.</summary>
        public string OpenFile(string path)
        {
            string header = File.ReadAllLines(path, System.Text.Encoding.Default)[0];
            if (plugin.TestFormatByHeader(header) != "yes")
                return "not claimed";
            C_nwpCredibility chart = new C_nwpCredibility();
            chart.AddLayer(layers);
            return chart.ReadFile(path);
        }

        [STAThread]
        static void Main(string[] args)
        {
            HostWindow host = new HostWindow();
            foreach (string file in args)
                Console.WriteLine(file + ": " + host.OpenFile(file));
            Application.Run(host);
        }
    }
}
