/*
 * Builds the home-use login screen: a list of active students with avatars, links to add, add from
 * school, edit and remove users, and a check box that hides students whose output is finished.
 * InicializovatPrvky creates the controls, places them relative to pntZacatek and the main window
 * height, takes the check box state from the stored setting and fills the list. Every action that
 * changes the users or the filter calls NacistUzivatele, which rebuilds the list through
 * UzivateleToListView and then refreshes which controls are enabled. Each list item's Tag holds
 * the user name, which every handler uses to look the user up in Klient.Stanice.AktualniUzivatele.
 * Editing, removing and logging in ask for the password first when the user has one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Grafika;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Dialogs;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Classes.Plocha
{
    // Vybrani uzivatele pro domaci pouziti.
    internal class PrihlasitDomaci : _Prihlasit
    {
        private ListView lvwUzivatele;
        private ImageList imlUzivatele;
        private LinkLabel lnkPridatUziv;
        private LinkLabel lnkPridatSkolUziv;
        private LinkLabel lnkUpravitUziv;
        private LinkLabel lnkOdebratUziv;
        private CheckBox chkSkrytDokoncene;

        // Konstruktor
        public PrihlasitDomaci()
            : base()
        { }

        internal override bool FixniVyska()
        {
            return false;
        }

        internal override void InicializovatPrvky(Point pntZacatek)
        {
            // Base setup runs first; the tool tip ttt and cmdPrihlasit used by this class come
            // from the base class.
            base.InicializovatPrvky(pntZacatek);

            lvwUzivatele = new ListView();
            imlUzivatele = new ImageList();
            lnkPridatUziv = new LinkLabel();
            lnkUpravitUziv = new LinkLabel();
            lnkOdebratUziv = new LinkLabel();
            lnkPridatSkolUziv = new LinkLabel();
            chkSkrytDokoncene = new CheckBox();

            // 
            // lvwUzivatele
            // 
            this.lvwUzivatele.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.lvwUzivatele.BackColor = System.Drawing.Color.White;
            this.lvwUzivatele.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvwUzivatele.Font = new System.Drawing.Font(VychoziPismoJmeno, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lvwUzivatele.ForeColor = System.Drawing.Color.Black;
            this.lvwUzivatele.HideSelection = false;
            this.lvwUzivatele.LabelWrap = true;
            this.lvwUzivatele.LargeImageList = imlUzivatele;
            // The list origin is moved by pntZacatek; with pntZacatek (10, 0) the list sits at
            // (221, 260).
            Point pntPomoc = new Point(211, 260);
            pntPomoc.Offset(pntZacatek);
            this.lvwUzivatele.Location = pntPomoc;
            this.lvwUzivatele.MultiSelect = false;
            this.lvwUzivatele.Name = "lvwUzivatele";
            this.lvwUzivatele.ShowItemToolTips = true;
            // The height follows the main window: a display height of 900 gives a list 380 pixels
            // tall.
            this.lvwUzivatele.Size = new System.Drawing.Size(443, HlavniOkno.DisplayRectangle.Height - 520);
            this.lvwUzivatele.TabIndex = 0;
            this.lvwUzivatele.UseCompatibleStateImageBehavior = false;
            this.lvwUzivatele.DoubleClick += new EventHandler(lvwUzivatele_DoubleClick);
            this.lvwUzivatele.SelectedIndexChanged += new EventHandler(lvwUzivatele_SelectedIndexChanged);
            // 
            // imlUzivatele
            // 
            this.imlUzivatele.TransparentColor = System.Drawing.Color.Transparent;
            this.imlUzivatele.ImageSize = new System.Drawing.Size(64, 64);
            this.imlUzivatele.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            // 
            // lnkPridatUziv
            // 
            this.lnkPridatUziv.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lnkPridatUziv.BackColor = System.Drawing.Color.White;
            // The links form two rows 25 pixels apart, measured from the window bottom. With a
            // display height of 900, the rows are at Y 643 and 668, plus pntZacatek.Y.
            pntPomoc = new Point(220, HlavniOkno.DisplayRectangle.Height - 257);
            pntPomoc.Offset(pntZacatek);
            this.lnkPridatUziv.Location = pntPomoc;
            this.lnkPridatUziv.Name = "lnkPridatUziv";
            this.lnkPridatUziv.Size = new System.Drawing.Size(113, 20);
            this.lnkPridatUziv.TabIndex = 7;
            this.lnkPridatUziv.TabStop = true;
            this.lnkPridatUziv.Text = Resources.Texty.PrihlasitDomaci_lnkPridatUziv;
            this.lnkPridatUziv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkPridatUziv.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkPridatUziv_LinkClicked);
            this.ttt.SetToolTip(this.lnkPridatUziv, Resources.Texty.PrihlasitDomaci_lnkPridatUziv_TTT);
            // 
            // lnkPridatSkolUziv
            // 
            this.lnkPridatSkolUziv.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lnkPridatSkolUziv.BackColor = System.Drawing.Color.White;
            // The right column starts at X 335, just past the 113-pixel-wide left links at X 220.
            pntPomoc = new Point(335, HlavniOkno.DisplayRectangle.Height - 257);
            pntPomoc.Offset(pntZacatek);
            this.lnkPridatSkolUziv.Location = pntPomoc;
            this.lnkPridatSkolUziv.Name = "lnkPridatSkolUziv";
            this.lnkPridatSkolUziv.Size = new System.Drawing.Size(165, 20);
            this.lnkPridatSkolUziv.TabIndex = 8;
            this.lnkPridatSkolUziv.TabStop = true;
            this.lnkPridatSkolUziv.Text = Resources.Texty.PrihlasitDomaci_lnkPridatSkolUziv;
            this.lnkPridatSkolUziv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkPridatSkolUziv.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkPridatSkolUziv_LinkClicked);
            this.ttt.SetToolTip(this.lnkPridatSkolUziv, Resources.Texty.PrihlasitDomaci_lnkPridatSkolUziv_TTT);
            // 
            // lnkUpravitUziv
            // 
            this.lnkUpravitUziv.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lnkUpravitUziv.BackColor = System.Drawing.Color.White;
            pntPomoc = new Point(220, HlavniOkno.DisplayRectangle.Height - 232);
            pntPomoc.Offset(pntZacatek);
            this.lnkUpravitUziv.Location = pntPomoc;
            this.lnkUpravitUziv.Name = "lnkUpravitUziv";
            this.lnkUpravitUziv.Size = new System.Drawing.Size(113, 20);
            this.lnkUpravitUziv.TabIndex = 9;
            this.lnkUpravitUziv.TabStop = true;
            this.lnkUpravitUziv.Text = Resources.Texty.PrihlasitDomaci_lnkUpravitUziv;
            this.lnkUpravitUziv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkUpravitUziv.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkUpravitUziv_LinkClicked);
            this.ttt.SetToolTip(this.lnkUpravitUziv, Resources.Texty.PrihlasitDomaci_lnkUpravitUziv_TTT);
            // 
            // lnkOdebratUziv
            // 
            this.lnkOdebratUziv.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lnkOdebratUziv.BackColor = System.Drawing.Color.White;
            pntPomoc = new Point(335, HlavniOkno.DisplayRectangle.Height - 232);
            pntPomoc.Offset(pntZacatek);
            this.lnkOdebratUziv.Location = pntPomoc;
            this.lnkOdebratUziv.Name = "lnkOdebratUziv";
            this.lnkOdebratUziv.Size = new System.Drawing.Size(165, 20);
            this.lnkOdebratUziv.TabIndex = 10;
            this.lnkOdebratUziv.TabStop = true;
            this.lnkOdebratUziv.Text = Resources.Texty.PrihlasitDomaci_lnkOdebratUziv;
            this.lnkOdebratUziv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkOdebratUziv.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkOdebratUziv_LinkClicked);
            this.ttt.SetToolTip(this.lnkOdebratUziv, Resources.Texty.PrihlasitDomaci_lnkOdebratUziv_TTT);
            // 
            // chkSkrytDokoncene
            // 
            this.chkSkrytDokoncene.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.chkSkrytDokoncene.BackColor = System.Drawing.Color.White;
            // Checked is set here, before the CheckedChanged handler is attached further down, so
            // the initial value does not trigger a reload; NacistUzivatele later reads this state.
            this.chkSkrytDokoncene.Checked = Uzivatele.Prihlasen.PUzivatele.SkrytDokonceneVystupy;
            this.chkSkrytDokoncene.ForeColor = System.Drawing.Color.Black;
            // The check box shares the first link row at X 510, and its 45-pixel height reaches
            // over both rows.
            pntPomoc = new Point(510, HlavniOkno.DisplayRectangle.Height - 257);
            pntPomoc.Offset(pntZacatek);
            this.chkSkrytDokoncene.Location = pntPomoc;
            this.chkSkrytDokoncene.Name = "chkSkrytDokoncene";
            this.chkSkrytDokoncene.Size = new System.Drawing.Size(140, 45);
            this.chkSkrytDokoncene.TabIndex = 11;
            this.chkSkrytDokoncene.TabStop = true;
            this.chkSkrytDokoncene.Text = Resources.Texty.PrihlasitDomaci_chkSkrytDokoncene;
            this.chkSkrytDokoncene.CheckedChanged += new EventHandler(chkSkrytDokoncene_CheckedChanged);
            // Shown only when finished students exist, because only then does the filter change
            // anything.
            this.chkSkrytDokoncene.Visible = Klient.Klient.Stanice.AktualniUzivatele.ExistujiDokonceniStudenti();
            this.ttt.SetToolTip(this.chkSkrytDokoncene, Resources.Texty.PrihlasitDomaci_chkSkrytDokoncene_TTT);

            // Mono vede vyber polozek seznamu az od vytvoreni jeho okna
            this.lvwUzivatele.CreateControl();

            // nacteni uzivatelu
            NacistUzivatele();
        }

        private void lnkPridatUziv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            uint uid;
            // The list is reloaded only when adding reports success. The new uid is not used, so
            // the reload selects the user named by UzivJmenoPosledniho rather than necessarily the
            // new one.
            if (Uzivatele.Prihlasen.PUzivatele.PridatStudenta(out uid, 0)) NacistUzivatele();
        }

        private void lnkPridatSkolUziv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            uint uid;
            if (Uzivatele.Prihlasen.PUzivatele.PridatStudentaZeSkoly(out uid)) NacistUzivatele();
        }

        private void lnkUpravitUziv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Needs exactly one selected item, which is the only possible selection because
            // MultiSelect is false.
            if (lvwUzivatele.SelectedItems.Count != 1) return;
            string sJmeno = (string)lvwUzivatele.SelectedItems[0].Tag;
            Uzivatele.Prihlasen.PUzivatel uziv =
                Uzivatele.Prihlasen.PUzivatele.UzivatelPodleTypu(Klient.Klient.Stanice.AktualniUzivatele[sJmeno]);
            // The password is checked only when the user has one. After a successful edit, the
            // list reloads with this user's name so the same entry stays selected.
            if (!uziv.Uzivatel.MaHeslo || Heslo.OveritHeslo(uziv.Uzivatel.Heslo, HlavniOkno))
                if (uziv.ZobrazitUpravitUzivatele()) NacistUzivatele(sJmeno);
        }

        private void lnkOdebratUziv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lvwUzivatele.SelectedItems.Count != 1) return;
            string sJmeno = (string)lvwUzivatele.SelectedItems[0].Tag;
            Uzivatel uzv = Klient.Klient.Stanice.AktualniUzivatele[sJmeno];
            // Confirmation comes before the password prompt, so declining skips the password check
            // entirely.
            bool bOdebrat = MsgBoxBublina.ZobrazitMessageBox(string.Format(Texty.PrihlasitDomaci_msgboxOpravduOdebrat,
                                                                         uzv.CeleJmeno),
                                                    Texty.PrihlasitDomaci_msgboxOpravduOdebrat_Title,
                                                    Controls.eMsgBoxTlacitka.AnoNe) == DialogResult.Yes;
            if (bOdebrat)
                if (!uzv.MaHeslo || Heslo.OveritHeslo(uzv.Heslo, HlavniOkno))
                    if (Klient.Klient.Stanice.AktualniUzivatele.OdebratUzivatele(sJmeno)) NacistUzivatele();
        }

        private void chkSkrytDokoncene_CheckedChanged(object sender, EventArgs e)
        {
            // The selected name is captured before the filter changes, so the same user stays
            // selected after the rebuild if still listed. If that user is now hidden, the rebuild
            // falls back to the first item.
            string sUzivJmeno = null;
            if (lvwUzivatele.SelectedItems.Count == 1) sUzivJmeno = (string)lvwUzivatele.SelectedItems[0].Tag;

            // The choice is also written to PUzivatele.SkrytDokonceneVystupy, which sets the check
            // box the next time InicializovatPrvky runs.
            Uzivatele.Prihlasen.PUzivatele.SkrytDokonceneVystupy = chkSkrytDokoncene.Checked;

            if (sUzivJmeno != null) NacistUzivatele(sUzivJmeno);
            else NacistUzivatele();
        }

        private void NacistUzivatele(string sZvyraznitUzivJmeno)
        {
            // The filter comes from the check box's current state, so callers need not pass it.
            UzivateleToListView(ref lvwUzivatele, ref imlUzivatele, sZvyraznitUzivJmeno, chkSkrytDokoncene.Checked);
            NastavitZpristupneni();
        }

        private void NacistUzivatele()
        {
            // Without a name from the caller, the name in UzivJmenoPosledniho is used for the
            // selection, and focus then moves to the list.
            NacistUzivatele(Uzivatele.Prihlasen.PUzivatele.UzivJmenoPosledniho);
            lvwUzivatele.Focus();
        }

        protected override void ZpracovatPrvky(ZpracovatPrvkyDelegate deleg)
        {
            base.ZpracovatPrvky(deleg);
            // Base controls are passed first, then this screen's controls. The image list is not a
            // control, so it is not passed and is disposed in DeinicializovatPrvky instead.
            deleg(lvwUzivatele);
            deleg(lnkPridatUziv);
            deleg(lnkPridatSkolUziv);
            deleg(lnkUpravitUziv);
            deleg(lnkOdebratUziv);
            deleg(chkSkrytDokoncene);
        }

        internal override void DeinicializovatPrvky()
        {
            base.DeinicializovatPrvky();
            // The image list holds the avatar bitmaps built in UzivateleToListView and is released
            // here.
            imlUzivatele.Dispose();
        }

        internal override void ZacatekPlochy()
        {
            base.ZacatekPlochy();
            lvwUzivatele.Focus();
        }

        private void lvwUzivatele_SelectedIndexChanged(object sender, EventArgs e)
        {
            NastavitZpristupneni();
        }

        private void NastavitZpristupneni()
        {
            bool bJeUzivDef = lvwUzivatele.SelectedItems.Count == 1;
            // Logging in and editing are enabled only with exactly one selected user; an empty
            // list disables them.
            cmdPrihlasit.Enabled = bJeUzivDef;
            lnkUpravitUziv.Enabled = bJeUzivDef;
            // Removal is also blocked for names starting with "demo": "demo1" gives index 0 and
            // stays disabled, while "xdemo" gives 1 and is allowed. The && keeps SelectedItems[0]
            // from being read when nothing is selected.
            lnkOdebratUziv.Enabled = bJeUzivDef && (((string)lvwUzivatele.SelectedItems[0].Tag).IndexOf("demo") != 0);
        }

        private void lvwUzivatele_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through the same path as the login button, including the
            // selection and password checks.
            cmdPrihlasit_TlacitkoStisknuto();
        }

        protected override void cmdPrihlasit_TlacitkoStisknuto()
        {
            // prihlaseni vybraneho uzivatele
            if (lvwUzivatele.SelectedItems.Count == 1)
            {
                string sUzivJmeno = (string)lvwUzivatele.SelectedItems[0].Tag;
                Uzivatel uzv = Klient.Klient.Stanice.AktualniUzivatele[sUzivJmeno];
                // Login is requested only after the password is verified, or straight away for
                // users without one.
                if (!uzv.MaHeslo || Heslo.OveritHeslo(uzv.Heslo, HlavniOkno))
                    Uzivatele.Prihlasen.PUzivatele.PrihlasitUzivatele(sUzivJmeno);
            }
        }

        // zapis uzivatelu do kontejneru  (ListView specialne upraveny pro pouziti v MountBlue)
        private void UzivateleToListView(ref ListView lvw, ref ImageList iml, string sZvyraznitUzivJmeno,
                                         bool bSkrytDokoncene)
        {
            // The list is rebuilt from scratch, avatars included. Only active students are added,
            // and finished ones are skipped when bSkrytDokoncene is set.
            lvw.Items.Clear();
            // Items and images are cleared together and then appended in step, which keeps each
            // item's ImageIndex pointing at its own avatar.
            iml.Images.Clear();
            foreach (Student uzv in Klient.Klient.Stanice.AktualniUzivatele.SerazenySeznamUzivatelu())
                if (uzv.Aktivni)
                    if (bSkrytDokoncene == false || uzv.VystupDokoncen == false)
                    {
                        // avatar
                        Rectangle recPozadavky = new Rectangle(0, 0, 64, 64);
                        // Each avatar is drawn, scaled, onto a white 64x64 bitmap that matches the
                        // image list's ImageSize.
                        Bitmap bmp = new Bitmap(recPozadavky.Width, recPozadavky.Height);
                        Graphics g = Graphics.FromImage(bmp);
                        g.Clear(Color.White);
                        g.DrawImage(Uzivatele.Prihlasen.PUzivatel.AvatarUzivatele(uzv), recPozadavky);
                        g.Dispose();
                        iml.Images.Add(bmp);

                        // polozka
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = uzv.CeleJmenoStituly;
                        // The image just added is the last one, so the third kept user gets index
                        // 2.
                        lvi.ImageIndex = iml.Images.Count - 1;
                        // The Tag holds the login name, and every handler reads it from the Tag to
                        // find the user.
                        lvi.Tag = uzv.UzivJmeno;
                        // A finished student gets the finished colour and label; the school label
                        // is added only to students who are not finished.
                        if (uzv.VystupDokoncen)
                        {
                            lvi.ForeColor = Barva.DokoncenyUzivatel;
                            lvi.Text += '\n' + Texty.Uzivatele_uzivatelDokoncen;
                        }
                        else if (uzv is StudentZeSkoly)
                            lvi.Text += '\n' + Texty.Uzivatele_uzivatelZeSkoly;
                        lvw.Items.Add(lvi);

                        // The matching user is selected as it is added; with MultiSelect off, at
                        // most one item ends up selected.
                        if (uzv.UzivJmeno == sZvyraznitUzivJmeno) lvw.Items[lvw.Items.Count - 1].Selected = true;
                    }            

            // When no name matched, the first item is selected. An empty list selects nothing, so
            // NastavitZpristupneni then disables logging in, editing and removal.
            if ((lvw.Items.Count > 0) && (lvw.SelectedItems.Count == 0)) lvw.Items[0].Selected = true;
            // Scrolls so that the selected user is in view.
            if (lvw.SelectedItems.Count == 1) lvw.SelectedItems[0].EnsureVisible();
        }
    }
}
