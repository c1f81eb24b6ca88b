/*
 * Declares the UIPanel callback type and an interface exposing one such event.
 */
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public delegate void UIPanel(string type, object param);

    public interface fire_Interface
    {
        event UIPanel sendMessage;
    }
}
