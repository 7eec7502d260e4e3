/*
 * Runs a diagnostics scan and shows its results in a themed panel. StartChecks creates a marker
 * file, resets the counters, shows the scanning state and hands makeReport to a BackgroundWorker.
 * makeReport sizes the progress bar, then runs five check groups followed by the software checks,
 * off the UI thread. Check groups report labels through reportItemAdded, and AddReportItem moves
 * each label onto the UI thread with Invoke. On completion the header summarises the issue and
 * symptom counts, a support entry is added, the result buttons are enabled and the marker file is
 * deleted; Load treats a marker that is still present as an unfinished earlier scan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixledor.Branding;
using Ixledor.Help.Troubleshooter;
using Ixledor.UiElements;

partial class TroubleshooterPanel
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel tblMain;
    private System.Windows.Forms.TableLayoutPanel tblReportHeader;
    private System.Windows.Forms.ProgressBar barProgress;
    private System.Windows.Forms.Label tlblProgressHeader;
    private System.Windows.Forms.Panel pnlReportItems;
    private Ixledor.UiElements.ListPanel lstvReportItems;
    private System.Windows.Forms.TableLayoutPanel tblBottom;
    private System.Windows.Forms.Button btnCopyToClipBoard;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Button btnExit;
    private System.Windows.Forms.Label lblIntro;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(TroubleshooterPanel));
        this.tblMain = new System.Windows.Forms.TableLayoutPanel();
        this.lblIntro = new System.Windows.Forms.Label();
        this.tblReportHeader = new System.Windows.Forms.TableLayoutPanel();
        this.barProgress = new System.Windows.Forms.ProgressBar();
        this.tlblProgressHeader = new System.Windows.Forms.Label();
        this.pnlReportItems = new System.Windows.Forms.Panel();
        this.lstvReportItems = new Ixledor.UiElements.ListPanel();
        this.tblBottom = new System.Windows.Forms.TableLayoutPanel();
        this.btnHelp = new System.Windows.Forms.Button();
        this.btnCopyToClipBoard = new System.Windows.Forms.Button();
        this.btnExit = new System.Windows.Forms.Button();
        this.tblMain.SuspendLayout();
        this.tblReportHeader.SuspendLayout();
        this.pnlReportItems.SuspendLayout();
        this.tblBottom.SuspendLayout();
        this.SuspendLayout();
        // 
        // tblMain
        // 
        this.tblMain.ColumnCount = 1;
        this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tblMain.Controls.Add(this.lblIntro, 0, 1);
        this.tblMain.Controls.Add(this.tblReportHeader, 0, 0);
        this.tblMain.Controls.Add(this.pnlReportItems, 0, 2);
        this.tblMain.Controls.Add(this.tblBottom, 0, 3);
        this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tblMain.Location = new System.Drawing.Point(0, 0);
        this.tblMain.Name = "tblMain";
        this.tblMain.RowCount = 4;
        this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tblMain.Size = new System.Drawing.Size(566, 331);
        this.tblMain.TabIndex = 1;
        // 
        // lblIntro
        // 
        this.lblIntro.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lblIntro.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblIntro.Location = new System.Drawing.Point(12, 134);
        this.lblIntro.Margin = new System.Windows.Forms.Padding(12);
        this.lblIntro.Name = "lblIntro";
        this.lblIntro.Size = new System.Drawing.Size(542, 99);
        this.lblIntro.TabIndex = 5;
        this.lblIntro.Text = res.GetString("_trlblIntro");
        // 
        // tblReportHeader
        // 
        this.tblReportHeader.AutoSize = true;
        this.tblReportHeader.ColumnCount = 1;
        this.tblReportHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tblReportHeader.Controls.Add(this.barProgress, 0, 1);
        this.tblReportHeader.Controls.Add(this.tlblProgressHeader, 0, 0);
        this.tblReportHeader.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tblReportHeader.Location = new System.Drawing.Point(3, 3);
        this.tblReportHeader.Name = "tblReportHeader";
        this.tblReportHeader.RowCount = 2;
        this.tblReportHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblReportHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblReportHeader.Size = new System.Drawing.Size(560, 116);
        this.tblReportHeader.TabIndex = 1;
        // 
        // barProgress
        // 
        this.barProgress.Dock = System.Windows.Forms.DockStyle.Fill;
        this.barProgress.Location = new System.Drawing.Point(12, 68);
        this.barProgress.Margin = new System.Windows.Forms.Padding(12);
        this.barProgress.Name = "barProgress";
        this.barProgress.Size = new System.Drawing.Size(536, 36);
        this.barProgress.TabIndex = 4;
        this.barProgress.Visible = false;
        // 
        // tlblProgressHeader
        // 
        this.tlblProgressHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.tlblProgressHeader.AutoSize = true;
        this.tlblProgressHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tlblProgressHeader.Location = new System.Drawing.Point(12, 12);
        this.tlblProgressHeader.Margin = new System.Windows.Forms.Padding(12);
        this.tlblProgressHeader.Name = "tlblProgressHeader";
        this.tlblProgressHeader.Size = new System.Drawing.Size(536, 32);
        this.tlblProgressHeader.TabIndex = 6;
        this.tlblProgressHeader.Text = "STATUS";
        // 
        // pnlReportItems
        // 
        this.pnlReportItems.AutoScroll = true;
        this.pnlReportItems.Controls.Add(this.lstvReportItems);
        this.pnlReportItems.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlReportItems.Location = new System.Drawing.Point(12, 257);
        this.pnlReportItems.Margin = new System.Windows.Forms.Padding(12);
        this.pnlReportItems.Name = "pnlReportItems";
        this.pnlReportItems.Size = new System.Drawing.Size(542, 13);
        this.pnlReportItems.TabIndex = 3;
        // 
        // lstvReportItems
        // 
        this.lstvReportItems.AutoSize = true;
        this.lstvReportItems.ColumnCount = 1;
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.lstvReportItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.lstvReportItems.Dock = System.Windows.Forms.DockStyle.Top;
        this.lstvReportItems.Location = new System.Drawing.Point(0, 0);
        this.lstvReportItems.Margin = new System.Windows.Forms.Padding(0);
        this.lstvReportItems.Name = "lstvReportItems";
        this.lstvReportItems.RowCount = 1;
        this.lstvReportItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.lstvReportItems.Size = new System.Drawing.Size(542, 0);
        this.lstvReportItems.Sorted = true;
        this.lstvReportItems.TabIndex = 4;
        // 
        // tblBottom
        // 
        this.tblBottom.AutoSize = true;
        this.tblBottom.ColumnCount = 4;
        this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tblBottom.Controls.Add(this.btnHelp, 2, 0);
        this.tblBottom.Controls.Add(this.btnCopyToClipBoard, 3, 0);
        this.tblBottom.Controls.Add(this.btnExit, 0, 0);
        this.tblBottom.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tblBottom.Location = new System.Drawing.Point(0, 282);
        this.tblBottom.Margin = new System.Windows.Forms.Padding(0);
        this.tblBottom.Name = "tblBottom";
        this.tblBottom.RowCount = 1;
        this.tblBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tblBottom.Size = new System.Drawing.Size(566, 49);
        this.tblBottom.TabIndex = 4;
        // 
        // btnHelp
        // 
        this.btnHelp.AutoSize = true;
        this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnHelp.Location = new System.Drawing.Point(364, 12);
        this.btnHelp.Margin = new System.Windows.Forms.Padding(12);
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Size = new System.Drawing.Size(83, 25);
        this.btnHelp.TabIndex = 1;
        this.btnHelp.Text = "Help";
        this.btnHelp.UseVisualStyleBackColor = true;
        this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // btnCopyToClipBoard
        // 
        this.btnCopyToClipBoard.AutoSize = true;
        this.btnCopyToClipBoard.Enabled = false;
        this.btnCopyToClipBoard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCopyToClipBoard.Location = new System.Drawing.Point(471, 12);
        this.btnCopyToClipBoard.Margin = new System.Windows.Forms.Padding(12);
        this.btnCopyToClipBoard.Name = "btnCopyToClipBoard";
        this.btnCopyToClipBoard.Size = new System.Drawing.Size(83, 25);
        this.btnCopyToClipBoard.TabIndex = 2;
        this.btnCopyToClipBoard.Text = "Copy";
        this.btnCopyToClipBoard.UseVisualStyleBackColor = true;
        this.btnCopyToClipBoard.Click += new System.EventHandler(this.btnCopyToClipBoard_Click);
        // 
        // btnExit
        // 
        this.btnExit.AutoSize = true;
        this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnExit.Location = new System.Drawing.Point(12, 12);
        this.btnExit.Margin = new System.Windows.Forms.Padding(12);
        this.btnExit.Name = "btnExit";
        this.btnExit.Size = new System.Drawing.Size(81, 25);
        this.btnExit.TabIndex = 3;
        this.btnExit.Text = "< Back";
        this.btnExit.UseVisualStyleBackColor = true;
        this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
        // 
        // TroubleshooterPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tblMain);
        this.Name = "TShootReportPage";
        this.Size = new System.Drawing.Size(566, 331);
        this.Load += new System.EventHandler(this.TroubleshooterPanel_Load);
        this.tblMain.ResumeLayout(false);
        this.tblMain.PerformLayout();
        this.tblReportHeader.ResumeLayout(false);
        this.tblReportHeader.PerformLayout();
        this.pnlReportItems.ResumeLayout(false);
        this.pnlReportItems.PerformLayout();
        this.tblBottom.ResumeLayout(false);
        this.tblBottom.PerformLayout();
        this.ResumeLayout(false);

    }

    private void ShowScanStarted()
    {
        // Clears earlier results and disables both action buttons until the completion display
        // turns them back on.
        SuspendLayout();

        lstvReportItems.SuspendLayout();
        lstvReportItems.Clear();
        lstvReportItems.ResumeLayout();

        barProgress.Visible = true;
        tlblProgressHeader.Visible = true;
        btnHelp.Enabled = false;
        btnCopyToClipBoard.Enabled = false;
        lblIntro.Visible = false;
        tlblProgressHeader.Text = "Scanning...";

        ResumeLayout();
    }

    /// <summary>
    /// Sets the bar's range from numTests, which makeReport totals before invoking this; any value
    /// later written to barProgress.Value must lie within 0..numTests, or ProgressBar throws.
    /// </summary>
    private void SetupProgress()
    {
        SuspendLayout();
        barProgress.Maximum = numTests;
        barProgress.Minimum = 0;
        ResumeLayout();
    }

    private void DisplayPostScanResultIssueResolved()
    {             
        SuspendLayout();

        barProgress.Visible = false;
        btnHelp.Text = "Restart Service";
        btnHelp.Enabled = true;
        btnHelp.Focus();
        btnCopyToClipBoard.Enabled = true;

        // Picks singular or plural wording for each count, for example 1 issue and 3 symptoms
        // gives "We have detected 1 issue and 3 symptoms that may require your assistance."
        if (numIssues > 0 && numSymptoms > 0)
        {
            if (numIssues == 1 && numSymptoms == 1)
                tlblProgressHeader.Text = "We have detected " + numIssues + " issue and " + numSymptoms + " symptom that may require your assistance.";
            else if (numIssues == 1)
                tlblProgressHeader.Text = "We have detected " + numIssues + " issue and " + numSymptoms + " symptoms that may require your assistance.";
            else if (numSymptoms == 1)
                tlblProgressHeader.Text = "We have detected " + numIssues + " issues and " + numSymptoms + " symptom that may require your assistance.";
            else
                tlblProgressHeader.Text = "We have detected " + numIssues + " issues and " + numSymptoms + " symptoms that may require your assistance.";
        }
        else if(numIssues > 0)
        {
            if (numIssues == 1)
                tlblProgressHeader.Text = "We have detected " + numIssues + " issue that may require your assistance";
            else
                tlblProgressHeader.Text = "We have detected " + numIssues + " issues that may require your assistance";
        }
        else if (numSymptoms > 0)
        {
            if (numSymptoms == 1)
                tlblProgressHeader.Text = "We have detected " + numSymptoms + " symptom that may require your assistance.";
            else
                tlblProgressHeader.Text = "We have detected " + numSymptoms + " symptoms that may require your assistance.";
        }
        else
        {
            tlblProgressHeader.Text = "No symptoms or issues detected.";
        }

        ResumeLayout();
        lstvReportItems.SuspendLayout();
        Theme curTheme = ThemeHelper.GetTheme();

        // Builds the support entry added after every scan: an icon and label in Panel1, and a
        // read-only text box in Panel2 whose links go to mainTxt_LinkClicked.
        SplitPanelView detailedResult1 = new SplitPanelView();
        detailedResult1.BackColor = curTheme.ColorBackMediumDark;
        detailedResult1.Panel2.BackColor = curTheme.ColorBackMediumDark;

        FlowLayoutPanel detailedResultTxtHolder = new FlowLayoutPanel();
        PictureBox detailedResultIcon = new PictureBox();
        detailedResultIcon.Image = ImageResources.Troubleshooter();
        detailedResultIcon.Size = new Size(20, 20);
        detailedResultIcon.Margin = new Padding(3);
        detailedResultIcon.SizeMode = PictureBoxSizeMode.Zoom;
        Label detailedResultTxt = new Label();
        detailedResultTxt.Text = StringLookup.Get(-776471948);
        detailedResultTxt.Dock = DockStyle.Left;
        detailedResultTxt.AutoSize = true;
        detailedResultTxt.TextAlign = ContentAlignment.MiddleLeft;
        detailedResultTxtHolder.Controls.Add(detailedResultIcon);
        detailedResultTxtHolder.Controls.Add(detailedResultTxt);
        detailedResultTxtHolder.Dock = DockStyle.Fill;

        detailedResult1.Panel1.Controls.Add(detailedResultTxtHolder);
        detailedResult1.Margin = new Padding(1);

        RichTextBox mainTxt = new RichTextBox();
        mainTxt.ReadOnly = true;
        mainTxt.Text = StringLookup.Get(-776471978) + Ixledor.BuildProps.Props.supportSub + StringLookup.Get(-776493854) + Ixledor.BuildProps.Props.baseUrl;
        mainTxt.LinkClicked += new LinkClickedEventHandler(mainTxt_LinkClicked);
        mainTxt.AutoSize = true;
        mainTxt.BorderStyle = BorderStyle.None;
        mainTxt.Dock = DockStyle.Top;
        mainTxt.BackColor = curTheme.ColorBackLight;

        detailedResult1.Panel2.Margin = new Padding(3);
        detailedResult1.Panel2.Controls.Add(mainTxt);
        detailedResult1.Dock = DockStyle.Top;
        // This entry is a SplitPanelView rather than a ReportLabel, so btnCopyToClipBoard_Click
        // leaves it out of the copied text.
        lstvReportItems.Add(detailedResult1);
        detailedResult1.Visible = true;

        lstvReportItems.ResumeLayout();
        EnableResultActions();

        log.Debug(StringLookup.Get(-776471788));
        string dir = Ixledor.Library.Directories.Control;
        // The path is built by plain concatenation, so it works only if the control directory
        // string ends with a separator.
        string file = dir + "control.txt";
        // Deleting the marker here means the next Load finds no leftover file and treats the scan
        // as finished.
        if (System.IO.File.Exists(file))
        {
            System.IO.File.Delete(file);
        }
    }

    private List<CheckGroup> CreateCheckGroups()
    {
        List<CheckGroup> checkGroups = new List<CheckGroup>();
        checkGroups.Add(new ConnectivityChecks(reportItemAdded));
        checkGroups.Add(new DnsChecks(reportItemAdded));
        checkGroups.Add(new ProxyChecks(reportItemAdded));
        checkGroups.Add(new ServiceChecks(reportItemAdded));
        checkGroups.Add(new DriverChecks(reportItemAdded));
        return checkGroups;
    }

    /// <summary>
    /// Runs on the worker thread, so it touches the UI only through Invoke. The five groups run in
    /// order; a false result from runTests stops the groups that remain, but the software checks
    /// run regardless and the result is always true.
    /// </summary>
    private void makeReport(object sender, DoWorkEventArgs e)
    {
        List<CheckGroup> checkGroups = CreateCheckGroups();
        CheckGroup softwareChecks = new SoftwareChecks(reportItemAdded);

        numTests = 0;
        foreach (CheckGroup group in checkGroups)
        {
            numTests += group.getNumTests();
        }
        numTests += softwareChecks.getNumTests();
        // Invoke blocks until the bar's Maximum is set, so the range is in place before any test
        // runs.
        this.Invoke(new UiCallback(SetupProgress));

        for (int i = 0; i < checkGroups.Count; i++)
        {
            CheckGroup group = checkGroups[i];
            log.Debug(StringLookup.Get(-776472753) + group.GetType().ToString() + StringLookup.Get(-776474171));
            if (!group.runTests())
            {
                log.Error(StringLookup.Get(-776472744));
                break;
            }
            log.Debug(group.GetType().ToString() + StringLookup.Get(-776473462));
        }

        log.Debug(StringLookup.Get(-776473447));
        softwareChecks.runTests();
        log.Debug(StringLookup.Get(-776473402));

        e.Result = true;
    }

    private void updateStatus(object sender, ProgressChangedEventArgs e)
    {
        barProgress.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// The header summary, support entry and enabled buttons are produced on the UI thread through
    /// Invoke.
    /// </summary>
    private void reportCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        this.Invoke(new UiCallback(DisplayPostScanResultIssueResolved));
    }

    /// <summary>
    /// The link is opened on a new thread so the UI is not held while it opens; the catch sees only
    /// failures to start that thread, not errors inside state.Open.
    /// </summary>
    private void mainTxt_LinkClicked(object sender, LinkClickedEventArgs e)
    {
        LinkClickState state = new LinkClickState();
        state.linkArgs = e;
        try
        {
            new Thread(state.Open).Start();
        }
        catch (Exception ex)
        {
            log.Debug("ERROR WITH Link ***CONTACT EMAIL ADDRESS CHECK", ex);
        }
    }

    public static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TroubleshooterPanel));
    private AbstractTShootCheck.AddReportItem reportItemAdded;

    /// <summary>
    /// Handed to each check group as reportItemAdded and called from the worker thread; Invoke
    /// blocks the worker until the label has been handled on the UI thread.
    /// </summary>
    private void AddReportItem(ReportLabel labelToAdd)
    {
        ReportInvokeState state = new ReportInvokeState();
        state.report = labelToAdd;
        state.owner = this;
        this.Invoke(new UiCallback(state.Run));
    }

    /// <summary>
    /// Creates the marker file first, so if the scan never reaches
    /// DisplayPostScanResultIssueResolved, the next Load still finds it.
    /// </summary>
    public void StartChecks()
    {
        log.Debug(StringLookup.Get(-776472579));
        log.Debug("Resetting OCAT (control directory check)");

        string dir = Ixledor.Library.Directories.Control;
        string file = dir + "control.txt";

        if (!System.IO.File.Exists(file))
            System.IO.File.Create(file).Dispose();

        BackgroundWorker reportWorker = new BackgroundWorker();
        reportWorker.DoWork += new DoWorkEventHandler(makeReport);
        reportWorker.ProgressChanged += new ProgressChangedEventHandler(updateStatus);
        reportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(reportCompleted);
        reportWorker.WorkerReportsProgress = true;

        // The counters are reset before the worker starts, so the summary counts only this scan.
        numIssues = 0;
        numSymptoms = 0;
        numChecksCompleted = 0;
        numTests = 0;
        this.Invoke(new UiCallback(ShowScanStarted));

        log.Debug("Starting the checks");
        reportWorker.RunWorkerAsync();
        // RunWorkerAsync returns at once, so this is logged as soon as the checks start, not when
        // they finish.
        log.Debug("Done with checks");
    }

    private int numIssues; // number of issues found
    private int numSymptoms; // number of symptoms found
    private int numChecksCompleted;
    private int numTests; // total number of tests to run

    /// <summary>
    /// The button labelled Help, and later Restart Service, always starts a new scan.
    /// </summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {
        StartChecks();
    }

    private void btnCopyToClipBoard_Click(object sender, EventArgs e)
    {
        // The header line comes first, then each ReportLabel directly in the list on its own line;
        // with no labels, only the header is copied.
        StringBuilder report = new StringBuilder(tlblProgressHeader.Text);
        foreach (ReportLabel item in lstvReportItems.Controls.OfType<ReportLabel>())
        {
            report.AppendLine().Append(item.Text);
        }
        Clipboard.SetText(report.ToString());
    }

    private void btnExit_Click(object sender, EventArgs e)
    {
        // Host is null when the panel is built with the parameterless constructor, and then the
        // button does nothing.
        if (Host != null)
        {
            Host.ShowHelp(log);
        }
    }

    private void EnableResultActions()
    {
        SetCompleted();
        btnCopyToClipBoard.Enabled = true;
    }

    /// <summary>
    /// Forces the handle into existence because StartChecks and the worker call Invoke, which needs
    /// a handle on this control.
    /// </summary>
    private void TroubleshooterPanel_Load(object sender, EventArgs e)
    {
        if (!this.IsHandleCreated)
        {
            this.CreateHandle();
        }
        this.CreateControl();
        btnHelp.Focus();

        log.Debug(StringLookup.Get(-776473550));
        string dir = Ixledor.Library.Directories.Control;
        string file = dir + "control.txt";
        // A marker that survives to Load means an earlier scan's completion never ran; it is
        // removed and the result actions are enabled.
        if (System.IO.File.Exists(file))
        {
            System.IO.File.Delete(file);
            EnableResultActions();
            MessageBox.Show(StringLookup.Get(-776473577));
        }
    }

    /// <summary>
    /// Focuses Copy when results are available, otherwise the button that starts a scan.
    /// </summary>
    public override void SetInitialFocus()
    {
        if (btnCopyToClipBoard.Enabled)
        {
            btnCopyToClipBoard.Select();
        }
        else
        {
            btnHelp.Select();
        }
    }

    /// <summary>
    /// A parameterless delegate that lets the methods here be passed to Invoke.
    /// </summary>
    private delegate void UiCallback();

    private sealed partial class ReportInvokeState
    {
        public TroubleshooterPanel owner;
        public ReportLabel report;
    }

    private sealed partial class LinkClickState
    {
        public LinkClickedEventArgs linkArgs;
    }
}
