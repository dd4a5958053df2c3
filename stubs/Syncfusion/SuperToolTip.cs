// Stand-in for the vendor's paid Windows Forms controls (SuperToolTip, ToolTipInfo), shown through the standard ToolTip.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class ToolTipItem
    {
        public bool RenderHtml { get; set; }

        public Size Size { get; set; }

        public string Text { get; set; } = string.Empty;
    }

    public class ToolTipInfo
    {
        public ToolTipItem Footer { get; } = new ToolTipItem();

        public Color BackColor { get; set; } = SystemColors.Info;
    }

    public class SuperToolTip : Component
    {
        public enum FadingType
        {
            None
        }

        private readonly ToolTip toolTip = new ToolTip();
        private readonly Dictionary<Control, ToolTipInfo> infos = new Dictionary<Control, ToolTipInfo>();
        private int toolTipDuration;

        public SuperToolTip(Control owner)
        {
        }

        public int InitialDelay
        {
            get { return toolTip.InitialDelay; }
            set { toolTip.InitialDelay = value; }
        }

        /// <summary>
        /// Seconds the tooltip stays visible.
        /// </summary>
        public int ToolTipDuration
        {
            get { return toolTipDuration; }
            set
            {
                toolTipDuration = value;
                toolTip.AutoPopDelay = value * 1000;
            }
        }

        /// <summary>
        /// Stored only: nothing here fades or paints a gradient, as Syncfusion's control does.
        /// </summary>
        public FadingType UseFading { get; set; }

        public bool GradientBackGround { get; set; }

        public bool ShowToolTip
        {
            get { return toolTip.Active; }
            set { toolTip.Active = value; }
        }

        public ToolTipInfo GetToolTip(Control control)
        {
            return infos.TryGetValue(control, out ToolTipInfo info) ? info : null;
        }

        public void SetToolTip(Control control, ToolTipInfo info)
        {
            infos[control] = info;
            if (info == null)
            {
                toolTip.SetToolTip(control, null);
                return;
            }
            toolTip.BackColor = info.BackColor;
            // Only the footer text is shown, as plain text with tags stripped; Syncfusion's
            // SuperToolTip draws header, body and footer and renders HTML.
            toolTip.SetToolTip(control, info.Footer.RenderHtml ? HtmlToText(info.Footer.Text) : info.Footer.Text);
        }

        private static string HtmlToText(string html)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<br\s*/?>|</tr>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
