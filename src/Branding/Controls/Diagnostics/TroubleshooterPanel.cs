/*
 * Builds the panel's controls, colours them from the current theme and creates the callback that
 * carries check results into the panel.
 */
using System.Windows.Forms;
using Ixledor.Branding;
using Ixledor.Help.Troubleshooter;

/// <summary>
/// This page displays the Diagnostics scan results
/// </summary>
internal sealed partial class TroubleshooterPanel : PanelBase
{
    /// <summary>
    /// Chains a null host, which makes btnExit_Click do nothing.
    /// </summary>
    public TroubleshooterPanel()
        : this(null)
    {            
    }

    public TroubleshooterPanel(HostForm host)
        : base(host)
    {
        
        InitializeComponent();
        Theme curTheme = ThemeHelper.GetTheme();            

        BackColor = curTheme.ColorBackDark;
        ForeColor = curTheme.ColorFontDark;


        barProgress.BackColor = curTheme.ColorBackLight;
        
        btnHelp.BackColor = curTheme.ColorButton;
        btnHelp.ForeColor = curTheme.ColorFontDark;
        btnCopyToClipBoard.BackColor = curTheme.ColorButton;
        btnCopyToClipBoard.ForeColor = curTheme.ColorFontDark;           
        btnExit.BackColor = curTheme.ColorButton;
        btnExit.ForeColor = curTheme.ColorFontDark;            
        lblIntro.ForeColor = curTheme.ColorFontLight;
        lblIntro.Visible = true;
        // The intro text loaded from resources gets its names replaced by the theme's branded
        // ones.
        lblIntro.Text = curTheme.ReplaceWithBrandedNames(lblIntro.Text);
        if(!curTheme.ShowHelp)
        {
            btnExit.Visible = false;
        }
        tlblProgressHeader.ForeColor = curTheme.ColorFontLight;
        // CreateCheckGroups and makeReport pass this callback to every check group, so it must
        // exist before StartChecks runs.
        reportItemAdded = new AbstractTShootCheck.AddReportItem(AddReportItem);
    }
}
