/*
 * A FlowLayoutPanel that adds extended window style 0x20 when its window is created and paints no
 * background of its own.
 */
using System.Windows.Forms;

namespace Ralveto.Controls
{
    class TransparentFlowLayoutPanel : FlowLayoutPanel
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

    }
}
