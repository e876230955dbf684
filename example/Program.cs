/*
 * Builds one window holding a panel for every value of AITabPanel.AIStyleTypes, laid out in a row.
 * Each panel gets its style and a label with the style's name. The custom style also gets its own
 * colours and header size. The window then runs until it is closed.
 */
namespace AlviMex.Example
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Hosts one AITabPanel per style on a form, side by side, each with a label naming its style.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms runs its message loop and designer-facing services on a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "AITabPanel";
            // The width fits five 160-pixel panels at a 170-pixel pitch, plus the 10-pixel left
            // margin.
            form.ClientSize = new Size(5 * 170 + 10, 220);
            int left = 10;
            foreach (AITabPanel.AIStyleTypes style in Enum.GetValues(typeof(AITabPanel.AIStyleTypes)))
            {
                AITabPanel panel = new AITabPanel();
                panel.Bounds = new Rectangle(left, 10, 160, 200);
                panel.StyleType = style;
                // The colour and header properties are set only for the custom style, since the
                // tests show other styles ignore them.
                if (style == AITabPanel.AIStyleTypes._CUSTOM)
                {
                    panel.TopBendFrom = Color.Orange;
                    panel.TopBendTo = Color.Gold;
                    panel.MainBendFrom = Color.LightGreen;
                    panel.MainBendTo = Color.Honeydew;
                    panel.TopPanelWidth = 70;
                    panel.TopPanelHeight = 44;
                    panel.BorderColor = Color.DarkGreen;
                }
                Label label = new Label();
                label.Text = style.ToString();
                label.Location = new Point(20, 60);
                label.AutoSize = true;
                panel.Controls.Add(label);
                form.Controls.Add(panel);
                // The step is 170: the 160-pixel panel width plus a 10-pixel gap.
                left += 170;
            }
            // Shows the form and blocks until it closes.
            Application.Run(form);
        }
    }
}
