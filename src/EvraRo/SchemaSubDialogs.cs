/*
 * Three forms whose constructors only set a Polish title and centre the window on screen when it
 * opens. None of them adds controls, a size or button results here, so each shows as an empty
 * form.
 */
using System.Windows.Forms;

namespace EvraRo
{
    /// <summary>The preview window of a symbol's picture.</summary>
    public class PictureInternalDialog : Form
    {
        public PictureInternalDialog()
        {
            this.Text = "Podgląd";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }

    public class SchemaOptionsDialog : Form
    {
        public SchemaOptionsDialog()
        {
            this.Text = "Opcje dodatkowe";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }

    public class SchemaAccessoriesDialog : Form
    {
        public SchemaAccessoriesDialog()
        {
            this.Text = "Osprzęt";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
