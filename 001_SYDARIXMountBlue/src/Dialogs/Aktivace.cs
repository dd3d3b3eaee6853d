/*
 * A wizard dialog that walks the user through licence activation on five stacked panels: serial
 * number entry, choice of method, automatic activation, manual activation and a finished page.
 * ZobrazitPanel alone switches panels and records the one shown in AktualniPanel, which the key
 * handler reads so that Enter and Escape call the same handlers as the buttons. The serial number
 * is checked on every edit and saved to Classes.Licence.Aktivace once confirmed. It is then passed
 * to an AktivaceAuto or AktivaceRucni helper, whose completion and cancel events move the wizard
 * on or restore its controls. Closing the dialog interrupts an automatic activation that is still
 * running.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Classes.Licence;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;

#endregion


namespace SYDARIX.MountBlue.Dialogs
{
	#region Class

	internal class Aktivace : _Dialog
	{
		#region Enums

		/// <summary>
		/// Identifies the wizard pages; AktualniPanel holds the one currently shown.
		/// </summary>
		private enum ePanely : byte
		{
			SerioveCislo,
			Volba,
			Auto,
			Rucne,
			Hotovo
		}

		#endregion

		private AktivaceAuto autoaktivace;
		private AktivaceRucni rucniaktivace;
		/// <summary>
		/// Set only by ZobrazitPanel and read by Aktivace_KeyDown to decide what Enter and Escape
		/// do.
		/// </summary>
		private ePanely AktualniPanel;


		#region Constructor

		public Aktivace()
		{
			InitializeComponent();
			// Starts with the NO icon and a disabled OK button; txtSN_TextChanged updates both
			// after each edit of the number.
			NastavitIkonuSN(false);

			// Umístení panelů
			Point lokace = new Point(9, 52);
			// The designer spreads the panels across a large client area. Here they are stacked at
			// one point and the dialog is resized to fit, so the panel visibility set by
			// ZobrazitPanel decides which page the user sees.
			pnlSN.Location = lokace;
			pnlVolba.Location = lokace;
			pnlAuto.Location = lokace;
			pnlRucne.Location = lokace;
			pnlHotovo.Location = lokace;

			// Texty
			Text = Texty.Aktivace_Title.TextNBSP();

			lblSNinfo1.Text = Texty.Aktivace_lblSNinfo1.TextNBSP();
			lblSNinfo2.Text = Texty.Aktivace_lblSNinfo2.TextNBSP();
			lblSNpriklad.Text = Texty.Aktivace_lblSNpriklad.TextNBSP();

			lblVolbaInfo.Text = Texty.Aktivace_lblVolbaInfo.TextNBSP();
			optAuto.Text = Texty.Aktivace_optAuto.TextNBSP();
			lblVolbaAutoInfo.Text = Texty.Aktivace_lblVolbaAutoInfo.TextNBSP();
			optRucne.Text = Texty.Aktivace_optRucne.TextNBSP();
			lblVolbaRucneInfo.Text = Texty.Aktivace_lblVolbaRucneInfo.TextNBSP();
			lnkVolbaZmenaSN.Text = Texty.Aktivace_lnkVolbaZmenaSN.TextNBSP();

			lblAutoInfo1.Text = Texty.Aktivace_lblAutoInfo1.TextNBSP();
			lblAutoInfo2.Text = Texty.Aktivace_lblAutoInfo2.TextNBSP();
			lblAutoProbiha.Text = Texty.Aktivace_lblAutoProbiha.TextNBSP();
			lnkAutoAktivovat.Text = Texty.Aktivace_lnkAutoAktivovat.TextNBSP();

			lblRucneInfo1.Text = Texty.Aktivace_lblRucneInfo1.TextNBSP();
			lblRucneInfo2.Text = Texty.Aktivace_lblRucneInfo2.TextNBSP();
			lblRucneInfo3.Text = Texty.Aktivace_lblRucneInfo3.TextNBSP();
			lnkRucneWeb.Text = Texty.Aktivace_lnkRucneWeb.TextNBSP();
			lnkRucneNajitSoubor.Text = Texty.Aktivace_lnkRucneNajitSoubor.TextNBSP();

			lblHotovoInfo1.Text = Texty.Aktivace_lblHotovoInfo1.TextNBSP();
			lblHotovoInfo2.Text = Texty.Aktivace_lblHotovoInfo2.TextNBSP();

			// Načtení sériového čísla z nastavení
			string sniq = Classes.Licence.Aktivace.SerioveCislo;
			// A saved number that passes validation skips straight to the method choice; an empty
			// or invalid one opens the entry page.
			if (sniq.Length > 0 && Classes.Licence.Licence.JeSNvalidni(sniq))
			{
				txtSN.Text = sniq;
				ZobrazitPanel(ePanely.Volba);
			}
			else
			{
				NastavitIkonuSN(false);
				ZobrazitPanel(ePanely.SerioveCislo);
			}
			// Dialog
			Size = new Size(531, 318);

			// The helpers are created after the first ZobrazitPanel call. That order works because
			// the SerioveCislo and Volba pages shown there do not use them.
			autoaktivace = new AktivaceAuto();
			autoaktivace.AktivaceDokoncena += new AktivaceAuto.AktivaceDokoncenaDeleg(autoaktivace_AktivaceDokoncena);
			autoaktivace.Zruseno += new AktivaceAuto.ZrusenoDeleg(autoaktivace_Zruseno);
			rucniaktivace = new AktivaceRucni();
			rucniaktivace.AktivaceDokoncena += new AktivaceRucni.AktivaceDokoncenaDeleg(rucniaktivace_AktivaceDokoncena);
			rucniaktivace.Zruseno += new AktivaceRucni.ZrusenoDeleg(rucniaktivace_Zruseno);
		}
		
		/// <summary>
		/// Re-enables the file search link that lnkRucneNajitSoubor_LinkClicked disabled, so the
		/// user can search again.
		/// </summary>
		private void rucniaktivace_Zruseno()
		{
			lnkRucneNajitSoubor.Enabled = true;
		}

		private void rucniaktivace_AktivaceDokoncena()
		{
			ZobrazitPanel(ePanely.Hotovo);
		}
		
		/// <summary>
		/// Undoes what lnkAutoAktivovat_LinkClicked hid and shows, then returns to the method
		/// choice.
		/// </summary>
		private void autoaktivace_Zruseno()
		{
			lnkAutoAktivovat.Visible = true;
			lblAutoProbiha.Visible = false;
			ZobrazitPanel(ePanely.Volba);
		}
		
		private void autoaktivace_AktivaceDokoncena()
		{
			ZobrazitPanel(ePanely.Hotovo);
		}
		
		#endregion
		#region Events

		/// <summary>
		/// Each Visible flag comes from a comparison with the requested panel, so exactly one panel
		/// is visible afterwards. Entering Volba preselects the option saved in
		/// AutomatickaAktivace. Entering Rucne derives the registration number from txtSN, shows
		/// it, copies it to the clipboard and selects it.
		/// </summary>
		private void ZobrazitPanel(ePanely panel)
		{
			SuspendLayout();
			pnlSN.Visible = panel == ePanely.SerioveCislo;
			pnlVolba.Visible = panel == ePanely.Volba;
			pnlAuto.Visible = panel == ePanely.Auto;
			pnlRucne.Visible = panel == ePanely.Rucne;
			pnlHotovo.Visible = panel == ePanely.Hotovo;
			if (panel == ePanely.Volba)
			{
				if (Classes.Licence.Aktivace.AutomatickaAktivace)
					optAuto.Checked = true;
				else
					optRucne.Checked = true;
			}
			else if (panel == ePanely.Rucne)
			{
				string regcislo = Classes.Licence.Licence.RegistracniCislo(txtSN.Text);
				txtRegCislo.Text = regcislo;
				Clipboard.SetText(regcislo, TextDataFormat.UnicodeText);
				txtRegCislo.Focus();
				txtRegCislo.SelectAll();
			}
			AktualniPanel = panel;
			ResumeLayout();
		}

		private void txtSN_TextChanged(object sender, EventArgs e)
		{
			NastavitIkonuSN(Classes.Licence.Licence.JeSNvalidni(txtSN.Text));
		}

		private void NastavitIkonuSN(bool hodnota)
		{
			if (hodnota)
				lblSNkontrola.ImageKey = "OK";
			else
				lblSNkontrola.ImageKey = "NO";
			// The OK button's Enabled state doubles as the validity flag that
			// cmdSNOK_TlacitkoStisknuto checks.
			cmdSNOK.Enabled = hodnota;
		}

		#region Buttons

		private void cmdStorno_TlacitkoStisknuto()
		{
			Close();
		}

		private void cmdSNOK_TlacitkoStisknuto()
		{
			// The check matters because Aktivace_KeyDown calls this handler directly on Enter,
			// which bypasses the disabled button.
			if (cmdSNOK.Enabled)
			{
				Classes.Licence.Aktivace.SerioveCislo = txtSN.Text;
				ZobrazitPanel(ePanely.Volba);
			}
		}

		private void cmdVolbaOK_TlacitkoStisknuto()
		{
			// Does nothing if neither option is checked. Entering Volba always checks one, so that
			// case does not arise through ZobrazitPanel.
			if (optAuto.Checked)
			{
				// The chosen method is saved before the panel switch, so the next visit to Volba
				// preselects it.
				Classes.Licence.Aktivace.AutomatickaAktivace = true;
				ZobrazitPanel(ePanely.Auto);
			}
			else if (optRucne.Checked)
			{
				Classes.Licence.Aktivace.AutomatickaAktivace = false;
				ZobrazitPanel(ePanely.Rucne);
			}
		}

		private void lnkAutoAktivovat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Hiding the link prevents a second click, or Enter, while the activation runs.
			// autoaktivace_Zruseno restores it.
			lnkAutoAktivovat.Visible = false;
			lblAutoProbiha.Visible = true;
			autoaktivace.Start(txtSN.Text);
		}
		
		private void cmdAutoStorno_TlacitkoStisknuto()
		{
			// While an activation runs, Storno only interrupts it and the dialog stays open;
			// otherwise Storno closes the dialog.
			if (autoaktivace.AktivaceProbiha)
				autoaktivace.Prerusit();
			else
				Close();
		}
		
		private void Aktivace_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Interrupts a running activation however the dialog is closed: Storno, Escape or the
			// window's close box.
			if (autoaktivace.AktivaceProbiha)
				autoaktivace.Prerusit();
		}
		
		private void lnkRucneWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The address opened is the same resource string that serves as the link's text.
			Program.OtevritAdresu(Texty.Aktivace_lnkRucneWeb);
		}

		private void lnkRucneNajitSoubor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			lnkRucneNajitSoubor.Enabled = false;
			rucniaktivace.NajitLicencniSoubor(txtSN.Text);
		}

		private void cmdHotovoOK_TlacitkoStisknuto()
		{
			// No other handler shown sets DialogResult, so every other way of closing leaves the
			// result unset.
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		private void lnkVolbaZmenaSN_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ZobrazitPanel(ePanely.SerioveCislo);
		}

		#endregion
		#region OnKeyDown

		/// <summary>
		/// KeyPreview is on, so the form sees these keys before the focused control does. Enter
		/// runs the current page's forward action and Escape its cancel action. On the finished
		/// page both keys confirm with OK.
		/// </summary>
		private void Aktivace_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				switch (AktualniPanel)
				{
					case ePanely.SerioveCislo:
						cmdSNOK_TlacitkoStisknuto();
						break;
					case ePanely.Volba:
						cmdVolbaOK_TlacitkoStisknuto();
						break;
					// Enter acts only while its link would: a hidden or disabled link means an
					// activation or a file search is already running.
					case ePanely.Auto:
						if (lnkAutoAktivovat.Visible)
							lnkAutoAktivovat_LinkClicked(null, null);
						break;
					case ePanely.Rucne:
						if (lnkRucneNajitSoubor.Enabled)
							lnkRucneNajitSoubor_LinkClicked(null, null);
						break;
					case ePanely.Hotovo:
						cmdHotovoOK_TlacitkoStisknuto();
						break;
				}
				// Marking the key handled and suppressed keeps it from also reaching the focused
				// control.
				e.Handled = e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				switch (AktualniPanel)
				{
					case ePanely.SerioveCislo:
					case ePanely.Volba:
					case ePanely.Rucne:
						cmdStorno_TlacitkoStisknuto();
						break;
					case ePanely.Auto:
						cmdAutoStorno_TlacitkoStisknuto();
						break;
					case ePanely.Hotovo:
						cmdHotovoOK_TlacitkoStisknuto();
						break;
				}
				// Suppressed for the same reason as Enter, even on pages where Escape closes the
				// dialog.
				e.Handled = e.SuppressKeyPress = true;
			}
		}


		#endregion
		#region Windows Form Designer generated code

		private IContainer components;
		private TextBox txtSN;
		private Label lblSNinfo2;
		private Label lblSNpriklad;
		private RadioButton optAuto;
		private RadioButton optRucne;
		private PictureBox picPruvodce;
		private PictureBox picCislo1;
		private PictureBox picCislo2;
		private Label lblSNinfo1;
		private ImageList imlValidace;
		private Label lblSNkontrola;
		private Label lblVolbaAutoInfo;
		private Label lblVolbaRucneInfo;
		private LinkLabel lnkAutoAktivovat;
		private LinkLabel lnkRucneWeb;
		private TextBox txtRegCislo;
		private Label lblRucneInfo3;
		private LinkLabel lnkRucneNajitSoubor;
		private PictureBox picCislo3b;
		private Panel pnlSN;
		private ObrazkoveTlacitko cmdSNStorno;
		private ObrazkoveTlacitko cmdSNOK;
		private Panel pnlVolba;
		private ObrazkoveTlacitko cmdVolbaStorno;
		private ObrazkoveTlacitko cmdVolbaOK;
		private Panel pnlAuto;
		private ObrazkoveTlacitko cmdAutoStorno;
		private Panel pnlRucne;
		private ObrazkoveTlacitko cmdRucneStorno;
		private PictureBox picCislo3a;
		private Panel pnlHotovo;
		private ObrazkoveTlacitko cmdHotovoOK;
		private PictureBox picSNline;
		private Label lblVolbaInfo;
		private Label lblRucneInfo1;
		private Label lblAutoInfo1;
		private Label lblAutoProbiha;
		private Label lblAutoInfo2;
		private Label lblHotovoInfo1;
		private Label lblHotovoInfo2;
		private PictureBox picCislo3d;
		private PictureBox picVolbaSN;
		private PictureBox picAutoLine;
		private PictureBox picRucneLine;
		private PictureBox picHotovoLine;
		private Label lblRucneInfo2;
		private LinkLabel lnkVolbaZmenaSN;

		/// <summary>
		/// components holds the image list created with it in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Generated layout. The panel positions set here are overridden in the constructor, which
		/// also replaces every "???" text with one from Texty.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Aktivace));
			this.txtSN = new TextBox();
			this.lblSNinfo2 = new Label();
			this.lblSNpriklad = new Label();
			this.optAuto = new RadioButton();
			this.optRucne = new RadioButton();
			this.picPruvodce = new PictureBox();
			this.picCislo1 = new PictureBox();
			this.picCislo2 = new PictureBox();
			this.lblSNinfo1 = new Label();
			this.imlValidace = new ImageList(this.components);
			this.lblSNkontrola = new Label();
			this.lblVolbaAutoInfo = new Label();
			this.lblVolbaRucneInfo = new Label();
			this.lnkAutoAktivovat = new LinkLabel();
			this.lnkRucneWeb = new LinkLabel();
			this.txtRegCislo = new TextBox();
			this.lblRucneInfo3 = new Label();
			this.lnkRucneNajitSoubor = new LinkLabel();
			this.picCislo3b = new PictureBox();
			this.pnlSN = new Panel();
			this.picSNline = new PictureBox();
			this.cmdSNStorno = new ObrazkoveTlacitko();
			this.cmdSNOK = new ObrazkoveTlacitko();
			this.pnlVolba = new Panel();
			this.lnkVolbaZmenaSN = new LinkLabel();
			this.picVolbaSN = new PictureBox();
			this.lblVolbaInfo = new Label();
			this.cmdVolbaStorno = new ObrazkoveTlacitko();
			this.cmdVolbaOK = new ObrazkoveTlacitko();
			this.pnlAuto = new Panel();
			this.picAutoLine = new PictureBox();
			this.lblAutoProbiha = new Label();
			this.lblAutoInfo2 = new Label();
			this.lblAutoInfo1 = new Label();
			this.picCislo3a = new PictureBox();
			this.cmdAutoStorno = new ObrazkoveTlacitko();
			this.pnlRucne = new Panel();
			this.lblRucneInfo2 = new Label();
			this.picRucneLine = new PictureBox();
			this.lblRucneInfo1 = new Label();
			this.cmdRucneStorno = new ObrazkoveTlacitko();
			this.pnlHotovo = new Panel();
			this.picHotovoLine = new PictureBox();
			this.lblHotovoInfo1 = new Label();
			this.lblHotovoInfo2 = new Label();
			this.picCislo3d = new PictureBox();
			this.cmdHotovoOK = new ObrazkoveTlacitko();
			((ISupportInitialize)(this.picPruvodce)).BeginInit();
			((ISupportInitialize)(this.picCislo1)).BeginInit();
			((ISupportInitialize)(this.picCislo2)).BeginInit();
			((ISupportInitialize)(this.picCislo3b)).BeginInit();
			this.pnlSN.SuspendLayout();
			((ISupportInitialize)(this.picSNline)).BeginInit();
			this.pnlVolba.SuspendLayout();
			((ISupportInitialize)(this.picVolbaSN)).BeginInit();
			this.pnlAuto.SuspendLayout();
			((ISupportInitialize)(this.picAutoLine)).BeginInit();
			((ISupportInitialize)(this.picCislo3a)).BeginInit();
			this.pnlRucne.SuspendLayout();
			((ISupportInitialize)(this.picRucneLine)).BeginInit();
			this.pnlHotovo.SuspendLayout();
			((ISupportInitialize)(this.picHotovoLine)).BeginInit();
			((ISupportInitialize)(this.picCislo3d)).BeginInit();
			this.SuspendLayout();
			// 
			// txtSN
			// 
			this.txtSN.BackColor = Color.WhiteSmoke;
			this.txtSN.BorderStyle = BorderStyle.FixedSingle;
			this.txtSN.CharacterCasing = CharacterCasing.Upper;
			this.txtSN.Font = new Font("Courier New", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.txtSN.Location = new Point(85, 149);
			this.txtSN.MaxLength = 19;
			this.txtSN.Name = "txtSN";
			this.txtSN.Size = new Size(213, 26);
			this.txtSN.TabIndex = 2;
			this.txtSN.TextChanged += new EventHandler(this.txtSN_TextChanged);
			// 
			// lblSNinfo2
			// 
			this.lblSNinfo2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblSNinfo2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblSNinfo2.Location = new Point(36, 59);
			this.lblSNinfo2.Name = "lblSNinfo2";
			this.lblSNinfo2.Size = new Size(306, 85);
			this.lblSNinfo2.TabIndex = 1;
			this.lblSNinfo2.Text = "???";
			// 
			// lblSNpriklad
			// 
			this.lblSNpriklad.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblSNpriklad.ForeColor = Color.Gray;
			this.lblSNpriklad.Location = new Point(85, 178);
			this.lblSNpriklad.Name = "lblSNpriklad";
			this.lblSNpriklad.Size = new Size(213, 20);
			this.lblSNpriklad.TabIndex = 4;
			this.lblSNpriklad.Text = "???";
			this.lblSNpriklad.TextAlign = ContentAlignment.TopCenter;
			// 
			// optAuto
			// 
			this.optAuto.Checked = true;
			this.optAuto.Location = new Point(36, 47);
			this.optAuto.Name = "optAuto";
			this.optAuto.Size = new Size(306, 19);
			this.optAuto.TabIndex = 1;
			this.optAuto.TabStop = true;
			this.optAuto.Text = "???";
			this.optAuto.UseVisualStyleBackColor = true;
			// 
			// optRucne
			// 
			this.optRucne.Location = new Point(36, 132);
			this.optRucne.Name = "optRucne";
			this.optRucne.Size = new Size(306, 19);
			this.optRucne.TabIndex = 3;
			this.optRucne.TabStop = true;
			this.optRucne.Text = "???";
			this.optRucne.UseVisualStyleBackColor = true;
			// 
			// picPruvodce
			// 
			this.picPruvodce.Image = Grafika.pngPruvodce;
			this.picPruvodce.Location = new Point(395, 52);
			this.picPruvodce.Name = "picPruvodce";
			this.picPruvodce.Size = new Size(131, 258);
			this.picPruvodce.TabIndex = 26;
			this.picPruvodce.TabStop = false;
			// 
			// picCislo1
			// 
			this.picCislo1.Image = Grafika.gifCislo1;
			this.picCislo1.Location = new Point(3, 3);
			this.picCislo1.Name = "picCislo1";
			this.picCislo1.Size = new Size(27, 27);
			this.picCislo1.TabIndex = 27;
			this.picCislo1.TabStop = false;
			// 
			// picCislo2
			// 
			this.picCislo2.Image = Grafika.gifCislo2;
			this.picCislo2.Location = new Point(3, 3);
			this.picCislo2.Name = "picCislo2";
			this.picCislo2.Size = new Size(27, 27);
			this.picCislo2.TabIndex = 41;
			this.picCislo2.TabStop = false;
			// 
			// lblSNinfo1
			// 
			this.lblSNinfo1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblSNinfo1.Location = new Point(36, 3);
			this.lblSNinfo1.Name = "lblSNinfo1";
			this.lblSNinfo1.Size = new Size(344, 27);
			this.lblSNinfo1.TabIndex = 0;
			this.lblSNinfo1.Text = "???";
			this.lblSNinfo1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// imlValidace
			// 
			this.imlValidace.ImageStream = ((ImageListStreamer)(resources.GetObject("imlValidace.ImageStream")));
			this.imlValidace.TransparentColor = Color.Transparent;
			this.imlValidace.Images.SetKeyName(0, "OK");
			this.imlValidace.Images.SetKeyName(1, "NO");
			// 
			// lblSNkontrola
			// 
			this.lblSNkontrola.ImageList = this.imlValidace;
			this.lblSNkontrola.Location = new Point(301, 154);
			this.lblSNkontrola.Name = "lblSNkontrola";
			this.lblSNkontrola.Size = new Size(16, 16);
			this.lblSNkontrola.TabIndex = 3;
			// 
			// lblVolbaAutoInfo
			// 
			this.lblVolbaAutoInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblVolbaAutoInfo.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblVolbaAutoInfo.ForeColor = Color.DimGray;
			this.lblVolbaAutoInfo.Location = new Point(36, 69);
			this.lblVolbaAutoInfo.Name = "lblVolbaAutoInfo";
			this.lblVolbaAutoInfo.Size = new Size(306, 58);
			this.lblVolbaAutoInfo.TabIndex = 2;
			this.lblVolbaAutoInfo.Text = "???";
			// 
			// lblVolbaRucneInfo
			// 
			this.lblVolbaRucneInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblVolbaRucneInfo.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblVolbaRucneInfo.ForeColor = Color.DimGray;
			this.lblVolbaRucneInfo.Location = new Point(36, 154);
			this.lblVolbaRucneInfo.Name = "lblVolbaRucneInfo";
			this.lblVolbaRucneInfo.Size = new Size(306, 61);
			this.lblVolbaRucneInfo.TabIndex = 4;
			this.lblVolbaRucneInfo.Text = "???";
			// 
			// lnkAutoAktivovat
			// 
			this.lnkAutoAktivovat.Location = new Point(85, 180);
			this.lnkAutoAktivovat.Name = "lnkAutoAktivovat";
			this.lnkAutoAktivovat.Size = new Size(213, 15);
			this.lnkAutoAktivovat.TabIndex = 3;
			this.lnkAutoAktivovat.TabStop = true;
			this.lnkAutoAktivovat.Text = "???";
			this.lnkAutoAktivovat.TextAlign = ContentAlignment.MiddleLeft; // Mono kreslí text odkazu jen zarovnaný vlevo
			this.lnkAutoAktivovat.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAutoAktivovat_LinkClicked);
			// 
			// lnkRucneWeb
			// 
			this.lnkRucneWeb.Location = new Point(111, 116);
			this.lnkRucneWeb.Name = "lnkRucneWeb";
			this.lnkRucneWeb.Size = new Size(231, 15);
			this.lnkRucneWeb.TabIndex = 3;
			this.lnkRucneWeb.TabStop = true;
			this.lnkRucneWeb.Text = "???";
			this.lnkRucneWeb.TextAlign = ContentAlignment.TopLeft; // Mono kreslí text odkazu jen zarovnaný vlevo
			this.lnkRucneWeb.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRucneWeb_LinkClicked);
			// 
			// txtRegCislo
			// 
			this.txtRegCislo.BackColor = Color.WhiteSmoke;
			this.txtRegCislo.BorderStyle = BorderStyle.FixedSingle;
			this.txtRegCislo.CharacterCasing = CharacterCasing.Upper;
			this.txtRegCislo.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.txtRegCislo.Location = new Point(25, 91);
			this.txtRegCislo.MaxLength = 19;
			this.txtRegCislo.Name = "txtRegCislo";
			this.txtRegCislo.ReadOnly = true;
			this.txtRegCislo.Size = new Size(330, 22);
			this.txtRegCislo.TabIndex = 2;
			// 
			// lblRucneInfo3
			// 
			this.lblRucneInfo3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblRucneInfo3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblRucneInfo3.Location = new Point(36, 133);
			this.lblRucneInfo3.Name = "lblRucneInfo3";
			this.lblRucneInfo3.Size = new Size(306, 66);
			this.lblRucneInfo3.TabIndex = 4;
			this.lblRucneInfo3.Text = "???";
			// 
			// lnkRucneNajitSoubor
			// 
			this.lnkRucneNajitSoubor.Location = new Point(114, 202);
			this.lnkRucneNajitSoubor.Name = "lnkRucneNajitSoubor";
			this.lnkRucneNajitSoubor.Size = new Size(228, 15);
			this.lnkRucneNajitSoubor.TabIndex = 5;
			this.lnkRucneNajitSoubor.TabStop = true;
			this.lnkRucneNajitSoubor.Text = "???";
			this.lnkRucneNajitSoubor.TextAlign = ContentAlignment.TopLeft; // Mono kreslí text odkazu jen zarovnaný vlevo
			this.lnkRucneNajitSoubor.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRucneNajitSoubor_LinkClicked);
			// 
			// picCislo3b
			// 
			this.picCislo3b.Image = Grafika.gifCislo3;
			this.picCislo3b.Location = new Point(3, 3);
			this.picCislo3b.Name = "picCislo3b";
			this.picCislo3b.Size = new Size(27, 27);
			this.picCislo3b.TabIndex = 41;
			this.picCislo3b.TabStop = false;
			// 
			// pnlSN
			// 
			this.pnlSN.Controls.Add(this.picSNline);
			this.pnlSN.Controls.Add(this.cmdSNStorno);
			this.pnlSN.Controls.Add(this.cmdSNOK);
			this.pnlSN.Controls.Add(this.txtSN);
			this.pnlSN.Controls.Add(this.lblSNinfo2);
			this.pnlSN.Controls.Add(this.lblSNpriklad);
			this.pnlSN.Controls.Add(this.picCislo1);
			this.pnlSN.Controls.Add(this.lblSNinfo1);
			this.pnlSN.Controls.Add(this.lblSNkontrola);
			this.pnlSN.Location = new Point(9, 52);
			this.pnlSN.Name = "pnlSN";
			this.pnlSN.Size = new Size(383, 258);
			this.pnlSN.TabIndex = 0;
			// 
			// picSNline
			// 
			this.picSNline.BackColor = Color.Black;
			this.picSNline.Location = new Point(0, 227);
			this.picSNline.Name = "picSNline";
			this.picSNline.Size = new Size(383, 1);
			this.picSNline.TabIndex = 47;
			this.picSNline.TabStop = false;
			// 
			// cmdSNStorno
			// 
			this.cmdSNStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdSNStorno.BackColor = Color.White;
			this.cmdSNStorno.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdSNStorno.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdSNStorno.ForeColor = Color.White;
			this.cmdSNStorno.Location = new Point(310, 232);
			this.cmdSNStorno.Name = "cmdSNStorno";
			this.cmdSNStorno.NormalniObrazek = Grafika.pngTlStornoN;
			this.cmdSNStorno.Size = new Size(70, 23);
			this.cmdSNStorno.StisknutyObrazek = Grafika.pngTlStornoD;
			this.cmdSNStorno.TabIndex = 6;
			this.cmdSNStorno.ZakazanyObrazek = Grafika.pngTlStornoZ;
			this.cmdSNStorno.ZvyraznenyObrazek = Grafika.pngTlStornoH;
			this.cmdSNStorno.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdStorno_TlacitkoStisknuto);
			// 
			// cmdSNOK
			// 
			this.cmdSNOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdSNOK.BackColor = Color.White;
			this.cmdSNOK.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdSNOK.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdSNOK.ForeColor = Color.White;
			this.cmdSNOK.Location = new Point(244, 232);
			this.cmdSNOK.Name = "cmdSNOK";
			this.cmdSNOK.NormalniObrazek = Grafika.pngTlOkN;
			this.cmdSNOK.Size = new Size(60, 23);
			this.cmdSNOK.StisknutyObrazek = Grafika.pngTlOkD;
			this.cmdSNOK.TabIndex = 5;
			this.cmdSNOK.ZakazanyObrazek = Grafika.pngTlOkZ;
			this.cmdSNOK.ZvyraznenyObrazek = Grafika.pngTlOkH;
			this.cmdSNOK.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdSNOK_TlacitkoStisknuto);
			// 
			// pnlVolba
			// 
			this.pnlVolba.Controls.Add(this.lnkVolbaZmenaSN);
			this.pnlVolba.Controls.Add(this.picVolbaSN);
			this.pnlVolba.Controls.Add(this.lblVolbaInfo);
			this.pnlVolba.Controls.Add(this.cmdVolbaStorno);
			this.pnlVolba.Controls.Add(this.cmdVolbaOK);
			this.pnlVolba.Controls.Add(this.lblVolbaRucneInfo);
			this.pnlVolba.Controls.Add(this.optAuto);
			this.pnlVolba.Controls.Add(this.optRucne);
			this.pnlVolba.Controls.Add(this.picCislo2);
			this.pnlVolba.Controls.Add(this.lblVolbaAutoInfo);
			this.pnlVolba.Location = new Point(532, 52);
			this.pnlVolba.Name = "pnlVolba";
			this.pnlVolba.Size = new Size(383, 258);
			this.pnlVolba.TabIndex = 1;
			// 
			// lnkVolbaZmenaSN
			// 
			this.lnkVolbaZmenaSN.AutoSize = true;
			this.lnkVolbaZmenaSN.Location = new Point(7, 235);
			this.lnkVolbaZmenaSN.Name = "lnkVolbaZmenaSN";
			this.lnkVolbaZmenaSN.Size = new Size(28, 15);
			this.lnkVolbaZmenaSN.TabIndex = 5;
			this.lnkVolbaZmenaSN.TabStop = true;
			this.lnkVolbaZmenaSN.Text = "???";
			this.lnkVolbaZmenaSN.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkVolbaZmenaSN_LinkClicked);
			// 
			// picVolbaSN
			// 
			this.picVolbaSN.BackColor = Color.Black;
			this.picVolbaSN.Location = new Point(0, 227);
			this.picVolbaSN.Name = "picVolbaSN";
			this.picVolbaSN.Size = new Size(383, 1);
			this.picVolbaSN.TabIndex = 55;
			this.picVolbaSN.TabStop = false;
			// 
			// lblVolbaInfo
			// 
			this.lblVolbaInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblVolbaInfo.Location = new Point(36, 3);
			this.lblVolbaInfo.Name = "lblVolbaInfo";
			this.lblVolbaInfo.Size = new Size(344, 27);
			this.lblVolbaInfo.TabIndex = 0;
			this.lblVolbaInfo.Text = "???";
			this.lblVolbaInfo.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cmdVolbaStorno
			// 
			this.cmdVolbaStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdVolbaStorno.BackColor = Color.White;
			this.cmdVolbaStorno.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdVolbaStorno.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdVolbaStorno.ForeColor = Color.White;
			this.cmdVolbaStorno.Location = new Point(310, 232);
			this.cmdVolbaStorno.Name = "cmdVolbaStorno";
			this.cmdVolbaStorno.NormalniObrazek = Grafika.pngTlStornoN;
			this.cmdVolbaStorno.Size = new Size(70, 23);
			this.cmdVolbaStorno.StisknutyObrazek = Grafika.pngTlStornoD;
			this.cmdVolbaStorno.TabIndex = 7;
			this.cmdVolbaStorno.ZakazanyObrazek = Grafika.pngTlStornoZ;
			this.cmdVolbaStorno.ZvyraznenyObrazek = Grafika.pngTlStornoH;
			this.cmdVolbaStorno.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdStorno_TlacitkoStisknuto);
			// 
			// cmdVolbaOK
			// 
			this.cmdVolbaOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdVolbaOK.BackColor = Color.White;
			this.cmdVolbaOK.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdVolbaOK.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdVolbaOK.ForeColor = Color.White;
			this.cmdVolbaOK.Location = new Point(244, 232);
			this.cmdVolbaOK.Name = "cmdVolbaOK";
			this.cmdVolbaOK.NormalniObrazek = Grafika.pngTlOkN;
			this.cmdVolbaOK.Size = new Size(60, 23);
			this.cmdVolbaOK.StisknutyObrazek = Grafika.pngTlOkD;
			this.cmdVolbaOK.TabIndex = 6;
			this.cmdVolbaOK.ZakazanyObrazek = Grafika.pngTlOkZ;
			this.cmdVolbaOK.ZvyraznenyObrazek = Grafika.pngTlOkH;
			this.cmdVolbaOK.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdVolbaOK_TlacitkoStisknuto);
			// 
			// pnlAuto
			// 
			this.pnlAuto.Controls.Add(this.lnkAutoAktivovat);
			this.pnlAuto.Controls.Add(this.picAutoLine);
			this.pnlAuto.Controls.Add(this.lblAutoProbiha);
			this.pnlAuto.Controls.Add(this.lblAutoInfo2);
			this.pnlAuto.Controls.Add(this.lblAutoInfo1);
			this.pnlAuto.Controls.Add(this.picCislo3a);
			this.pnlAuto.Controls.Add(this.cmdAutoStorno);
			this.pnlAuto.Location = new Point(9, 313);
			this.pnlAuto.Name = "pnlAuto";
			this.pnlAuto.Size = new Size(383, 258);
			this.pnlAuto.TabIndex = 2;
			// 
			// picAutoLine
			// 
			this.picAutoLine.BackColor = Color.Black;
			this.picAutoLine.Location = new Point(0, 227);
			this.picAutoLine.Name = "picAutoLine";
			this.picAutoLine.Size = new Size(383, 1);
			this.picAutoLine.TabIndex = 56;
			this.picAutoLine.TabStop = false;
			// 
			// lblAutoProbiha
			// 
			this.lblAutoProbiha.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblAutoProbiha.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lblAutoProbiha.Location = new Point(36, 173);
			this.lblAutoProbiha.Name = "lblAutoProbiha";
			this.lblAutoProbiha.Size = new Size(306, 29);
			this.lblAutoProbiha.TabIndex = 2;
			this.lblAutoProbiha.Text = "???";
			this.lblAutoProbiha.TextAlign = ContentAlignment.MiddleLeft;
			this.lblAutoProbiha.Visible = false;
			// 
			// lblAutoInfo2
			// 
			this.lblAutoInfo2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblAutoInfo2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblAutoInfo2.Location = new Point(36, 64);
			this.lblAutoInfo2.Name = "lblAutoInfo2";
			this.lblAutoInfo2.Size = new Size(306, 100);
			this.lblAutoInfo2.TabIndex = 1;
			this.lblAutoInfo2.Text = "???";
			// 
			// lblAutoInfo1
			// 
			this.lblAutoInfo1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblAutoInfo1.Location = new Point(36, 3);
			this.lblAutoInfo1.Name = "lblAutoInfo1";
			this.lblAutoInfo1.Size = new Size(344, 27);
			this.lblAutoInfo1.TabIndex = 0;
			this.lblAutoInfo1.Text = "???";
			this.lblAutoInfo1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// picCislo3a
			// 
			this.picCislo3a.Image = Grafika.gifCislo3;
			this.picCislo3a.Location = new Point(3, 3);
			this.picCislo3a.Name = "picCislo3a";
			this.picCislo3a.Size = new Size(27, 27);
			this.picCislo3a.TabIndex = 48;
			this.picCislo3a.TabStop = false;
			// 
			// cmdAutoStorno
			// 
			this.cmdAutoStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdAutoStorno.BackColor = Color.White;
			this.cmdAutoStorno.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdAutoStorno.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdAutoStorno.ForeColor = Color.White;
			this.cmdAutoStorno.Location = new Point(310, 232);
			this.cmdAutoStorno.Name = "cmdAutoStorno";
			this.cmdAutoStorno.NormalniObrazek = Grafika.pngTlStornoN;
			this.cmdAutoStorno.Size = new Size(70, 23);
			this.cmdAutoStorno.StisknutyObrazek = Grafika.pngTlStornoD;
			this.cmdAutoStorno.TabIndex = 4;
			this.cmdAutoStorno.ZakazanyObrazek = Grafika.pngTlStornoZ;
			this.cmdAutoStorno.ZvyraznenyObrazek = Grafika.pngTlStornoH;
			this.cmdAutoStorno.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdAutoStorno_TlacitkoStisknuto);
			// 
			// pnlRucne
			// 
			this.pnlRucne.Controls.Add(this.lblRucneInfo2);
			this.pnlRucne.Controls.Add(this.picRucneLine);
			this.pnlRucne.Controls.Add(this.lblRucneInfo1);
			this.pnlRucne.Controls.Add(this.cmdRucneStorno);
			this.pnlRucne.Controls.Add(this.lnkRucneNajitSoubor);
			this.pnlRucne.Controls.Add(this.lblRucneInfo3);
			this.pnlRucne.Controls.Add(this.lnkRucneWeb);
			this.pnlRucne.Controls.Add(this.picCislo3b);
			this.pnlRucne.Controls.Add(this.txtRegCislo);
			this.pnlRucne.Location = new Point(532, 313);
			this.pnlRucne.Name = "pnlRucne";
			this.pnlRucne.Size = new Size(383, 258);
			this.pnlRucne.TabIndex = 3;
			// 
			// lblRucneInfo2
			// 
			this.lblRucneInfo2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblRucneInfo2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblRucneInfo2.Location = new Point(36, 35);
			this.lblRucneInfo2.Name = "lblRucneInfo2";
			this.lblRucneInfo2.Size = new Size(306, 53);
			this.lblRucneInfo2.TabIndex = 1;
			this.lblRucneInfo2.Text = "???";
			// 
			// picRucneLine
			// 
			this.picRucneLine.BackColor = Color.Black;
			this.picRucneLine.Location = new Point(0, 227);
			this.picRucneLine.Name = "picRucneLine";
			this.picRucneLine.Size = new Size(383, 1);
			this.picRucneLine.TabIndex = 53;
			this.picRucneLine.TabStop = false;
			// 
			// lblRucneInfo1
			// 
			this.lblRucneInfo1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblRucneInfo1.Location = new Point(36, 3);
			this.lblRucneInfo1.Name = "lblRucneInfo1";
			this.lblRucneInfo1.Size = new Size(344, 27);
			this.lblRucneInfo1.TabIndex = 0;
			this.lblRucneInfo1.Text = "???";
			this.lblRucneInfo1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cmdRucneStorno
			// 
			this.cmdRucneStorno.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdRucneStorno.BackColor = Color.White;
			this.cmdRucneStorno.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdRucneStorno.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdRucneStorno.ForeColor = Color.White;
			this.cmdRucneStorno.Location = new Point(310, 232);
			this.cmdRucneStorno.Name = "cmdRucneStorno";
			this.cmdRucneStorno.NormalniObrazek = Grafika.pngTlStornoN;
			this.cmdRucneStorno.Size = new Size(70, 23);
			this.cmdRucneStorno.StisknutyObrazek = Grafika.pngTlStornoD;
			this.cmdRucneStorno.TabIndex = 6;
			this.cmdRucneStorno.ZakazanyObrazek = Grafika.pngTlStornoZ;
			this.cmdRucneStorno.ZvyraznenyObrazek = Grafika.pngTlStornoH;
			this.cmdRucneStorno.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdStorno_TlacitkoStisknuto);
			// 
			// pnlHotovo
			// 
			this.pnlHotovo.Controls.Add(this.picHotovoLine);
			this.pnlHotovo.Controls.Add(this.lblHotovoInfo1);
			this.pnlHotovo.Controls.Add(this.lblHotovoInfo2);
			this.pnlHotovo.Controls.Add(this.picCislo3d);
			this.pnlHotovo.Controls.Add(this.cmdHotovoOK);
			this.pnlHotovo.Location = new Point(267, 574);
			this.pnlHotovo.Name = "pnlHotovo";
			this.pnlHotovo.Size = new Size(383, 258);
			this.pnlHotovo.TabIndex = 4;
			// 
			// picHotovoLine
			// 
			this.picHotovoLine.BackColor = Color.Black;
			this.picHotovoLine.Location = new Point(0, 227);
			this.picHotovoLine.Name = "picHotovoLine";
			this.picHotovoLine.Size = new Size(383, 1);
			this.picHotovoLine.TabIndex = 61;
			this.picHotovoLine.TabStop = false;
			// 
			// lblHotovoInfo1
			// 
			this.lblHotovoInfo1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblHotovoInfo1.Location = new Point(36, 3);
			this.lblHotovoInfo1.Name = "lblHotovoInfo1";
			this.lblHotovoInfo1.Size = new Size(344, 27);
			this.lblHotovoInfo1.TabIndex = 0;
			this.lblHotovoInfo1.Text = "???";
			this.lblHotovoInfo1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblHotovoInfo2
			// 
			this.lblHotovoInfo2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblHotovoInfo2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lblHotovoInfo2.Location = new Point(36, 84);
			this.lblHotovoInfo2.Name = "lblHotovoInfo2";
			this.lblHotovoInfo2.Size = new Size(320, 118);
			this.lblHotovoInfo2.TabIndex = 1;
			this.lblHotovoInfo2.Text = "???";
			// 
			// picCislo3d
			// 
			this.picCislo3d.Image = Grafika.gifCislo3;
			this.picCislo3d.Location = new Point(3, 3);
			this.picCislo3d.Name = "picCislo3d";
			this.picCislo3d.Size = new Size(27, 27);
			this.picCislo3d.TabIndex = 58;
			this.picCislo3d.TabStop = false;
			// 
			// cmdHotovoOK
			// 
			this.cmdHotovoOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdHotovoOK.BackColor = Color.White;
			this.cmdHotovoOK.BackgroundImageLayout = ImageLayout.Stretch;
			this.cmdHotovoOK.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.cmdHotovoOK.ForeColor = Color.White;
			this.cmdHotovoOK.Location = new Point(320, 232);
			this.cmdHotovoOK.Name = "cmdHotovoOK";
			this.cmdHotovoOK.NormalniObrazek = Grafika.pngTlOkN;
			this.cmdHotovoOK.Size = new Size(60, 23);
			this.cmdHotovoOK.StisknutyObrazek = Grafika.pngTlOkD;
			this.cmdHotovoOK.TabIndex = 2;
			this.cmdHotovoOK.ZakazanyObrazek = Grafika.pngTlOkZ;
			this.cmdHotovoOK.ZvyraznenyObrazek = Grafika.pngTlOkH;
			this.cmdHotovoOK.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(this.cmdHotovoOK_TlacitkoStisknuto);
			// 
			// Aktivace
			// 
			this.ClientSize = new Size(930, 853);
			this.Controls.Add(this.pnlHotovo);
			this.Controls.Add(this.pnlVolba);
			this.Controls.Add(this.pnlSN);
			this.Controls.Add(this.pnlRucne);
			this.Controls.Add(this.picPruvodce);
			this.Controls.Add(this.pnlAuto);
			this.ForeColor = Color.Black;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "Aktivace";
			this.Opacity = 0.9990000128746033D;
			this.ShowIcon = true;
			this.ShowInTaskbar = true;
			this.Text = "???";
			this.FormClosing += new FormClosingEventHandler(this.Aktivace_FormClosing);
			this.KeyDown += new KeyEventHandler(this.Aktivace_KeyDown);
			this.Controls.SetChildIndex(this.pnlAuto, 0);
			this.Controls.SetChildIndex(this.picPruvodce, 0);
			this.Controls.SetChildIndex(this.pnlRucne, 0);
			this.Controls.SetChildIndex(this.pnlSN, 0);
			this.Controls.SetChildIndex(this.pnlVolba, 0);
			this.Controls.SetChildIndex(this.pnlHotovo, 0);
			((ISupportInitialize)(this.picPruvodce)).EndInit();
			((ISupportInitialize)(this.picCislo1)).EndInit();
			((ISupportInitialize)(this.picCislo2)).EndInit();
			((ISupportInitialize)(this.picCislo3b)).EndInit();
			this.pnlSN.ResumeLayout(false);
			this.pnlSN.PerformLayout();
			((ISupportInitialize)(this.picSNline)).EndInit();
			this.pnlVolba.ResumeLayout(false);
			this.pnlVolba.PerformLayout();
			((ISupportInitialize)(this.picVolbaSN)).EndInit();
			this.pnlAuto.ResumeLayout(false);
			((ISupportInitialize)(this.picAutoLine)).EndInit();
			((ISupportInitialize)(this.picCislo3a)).EndInit();
			this.pnlRucne.ResumeLayout(false);
			this.pnlRucne.PerformLayout();
			((ISupportInitialize)(this.picRucneLine)).EndInit();
			this.pnlHotovo.ResumeLayout(false);
			((ISupportInitialize)(this.picHotovoLine)).EndInit();
			((ISupportInitialize)(this.picCislo3d)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
