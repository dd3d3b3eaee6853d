/*
 * Shows a modal information dialog and disposes it once it closes. The constructor builds the
 * controls, then replaces their "???" placeholder texts with resource strings. Escape and the OK
 * button both close the form, and the link opens an address through Program.OtevritAdresu.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Dialogs {
internal class DemoInfo : _Dialog {

    #region  Tvorba formuláře
    private System.ComponentModel.IContainer components;
    private ObrazkoveTlacitko cmdOK;
    private Label lblInfo;
    private Label lblPodpis;
    private LinkLabel lnkWeb;
    private PictureBox picPruvodce;
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        cmdOK = new ObrazkoveTlacitko();
        cmdOK.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(cmdOK_TlacitkoStisknuto);
        lblInfo = new Label();
        lblPodpis = new Label();
        lnkWeb = new LinkLabel();
        lnkWeb.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkWeb_LinkClicked);
        picPruvodce = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)picPruvodce).BeginInit();
        SuspendLayout();
        //
        //cmdOK
        //
        cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdOK.BackColor = Color.White;
        cmdOK.BackgroundImageLayout = ImageLayout.Stretch;
        cmdOK.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        cmdOK.ForeColor = Color.White;
        cmdOK.Location = new Point(406, 253);
        cmdOK.Name = "cmdOK";
        cmdOK.NormalniObrazek = Grafika.pngTlOkN;
        cmdOK.Size = new Size(60, 23);
        cmdOK.StisknutyObrazek = Grafika.pngTlOkD;
        cmdOK.TabIndex = 0;
        cmdOK.ZakazanyObrazek = Grafika.pngTlOkZ;
        cmdOK.ZvyraznenyObrazek = Grafika.pngTlOkH;
        //
        //lblInfo
        //
        lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lblInfo.Location = new Point(12, 56);
        lblInfo.Name = "lblInfo";
        lblInfo.Size = new Size(338, 195);
        lblInfo.TabIndex = 2;
        lblInfo.Text = "???";
        //
        //lblPodpis
        //
        lblPodpis.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        lblPodpis.Location = new Point(221, 235);
        lblPodpis.Name = "lblPodpis";
        lblPodpis.Size = new Size(129, 22);
        lblPodpis.TabIndex = 3;
        lblPodpis.Text = "???";
        lblPodpis.TextAlign = ContentAlignment.TopRight;
        //
        //lnkWeb
        //
        lnkWeb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lnkWeb.Location = new Point(12, 256);
        lnkWeb.Name = "lnkWeb";
        lnkWeb.Size = new Size(384, 17);
        lnkWeb.TabIndex = 1;
        lnkWeb.TabStop = true;
        lnkWeb.Text = "???";
        //
        //picPruvodce
        //
        picPruvodce.Image = Grafika.pngPruvodce;
        picPruvodce.Location = new Point(357, 52);
        picPruvodce.Name = "picPruvodce";
        picPruvodce.Size = new Size(117, 199);
        picPruvodce.SizeMode = PictureBoxSizeMode.Zoom;
        picPruvodce.TabIndex = 27;
        picPruvodce.TabStop = false;
        //
        //DemoInfo
        //
        ClientSize = new Size(478, 288);
        Controls.Add(picPruvodce);
        Controls.Add(lnkWeb);
        Controls.Add(lblPodpis);
        Controls.Add(cmdOK);
        Controls.Add(lblInfo);
        Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        ForeColor = Color.Black;
        KeyPreview = true;
        Name = "DemoInfo";
        Opacity = 0.999;
        ShowInTaskbar = true;
        Text = "???";
        KeyDown += new KeyEventHandler(DemoInfo_KeyDown);
        Load += new EventHandler(DemoInfo_Load);
        Controls.SetChildIndex(lblInfo, 0);
        Controls.SetChildIndex(cmdOK, 0);
        Controls.SetChildIndex(lblPodpis, 0);
        Controls.SetChildIndex(lnkWeb, 0);
        Controls.SetChildIndex(picPruvodce, 0);
        ((System.ComponentModel.ISupportInitialize)picPruvodce).EndInit();
        ResumeLayout(false);
    }
    #endregion

    public DemoInfo() {
        //počátek modulu

        InitializeComponent();

        //titulek okna
        Text = Texty.DemoInfo_Title;

        //texty
        lblInfo.Text = Classes.Text.TextNBSP(Texty.DemoInfo_lblInfo);
        lblPodpis.Text = Texty.DemoInfo_lblPodpis;
        lnkWeb.Text = Texty.DemoInfo_lnkWeb;
    }

    #region  Události formuláře

    /// <summary>
    /// KeyPreview lets the form see Escape first; it reuses the OK handler, and suppressing the key
    /// press keeps it from reaching the focused control.
    /// </summary>
    private void DemoInfo_KeyDown(object sender, KeyEventArgs e) {
        if (e.KeyCode == Keys.Escape) {
            cmdOK_TlacitkoStisknuto();
            e.SuppressKeyPress = true;
            e.Handled = true;
        }
    }

    private void cmdOK_TlacitkoStisknuto() {
        //"Stiskni" tlačítko OK

        Close();
    }

    private void lnkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        //klik na hyperlink

        Program.OtevritAdresu(Texty._wwwMB);
    }
    #endregion

    public static void ZobrazitDemoInfo() {
        //zobraz informační dialog (jen v demu)

        using (var frm = new DemoInfo()) {
            // ShowDialog blocks until Close runs, then the using block disposes the form.
            frm.ShowDialog();
        }
    }

    private void DemoInfo_Load(object sender, EventArgs e) {
        Activate();
    }
}
}
