/*
 * Draws a button by swapping its background image as its state changes. Each mouse or enabled
 * change updates a flag, and Prekreslit then picks the image. A click raises TlacitkoStisknuto.
 * Double buffering avoids flicker on each swap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYDARIX.MountBlue.Controls
{
    /// <summary>
    /// Tlačítko z obrázků: normální, zvýrazněný (myš nad tlačítkem), stisknutý a zakázaný.
    /// Klepnutí vyvolá TlacitkoStisknuto.
    /// </summary>
    internal class ObrazkoveTlacitko : Control
    {
        internal delegate void Stisknuto();
        internal event Stisknuto TlacitkoStisknuto;

        private Image imgNormalni;
        private Image imgZvyrazneny;
        private Image imgStisknuty;
        private Image imgZakazany;
        /// <summary>
        /// These flags hold the hover and press state between events; Prekreslit reads both.
        /// </summary>
        private bool bMysNad;
        private bool bStisknuto;

        public ObrazkoveTlacitko()
        {
            DoubleBuffered = true;
        }

        public Image NormalniObrazek
        {
            get { return imgNormalni; }
            // Each setter recomputes the shown image, so changing the image for the current state
            // takes effect at once.
            set { imgNormalni = value; Prekreslit(); }
        }

        public Image ZvyraznenyObrazek
        {
            get { return imgZvyrazneny; }
            set { imgZvyrazneny = value; Prekreslit(); }
        }

        public Image StisknutyObrazek
        {
            get { return imgStisknuty; }
            set { imgStisknuty = value; Prekreslit(); }
        }

        public Image ZakazanyObrazek
        {
            get { return imgZakazany; }
            set { imgZakazany = value; Prekreslit(); }
        }

        // obrazek podle stavu tlacitka
        private void Prekreslit()
        {
            // Priority is disabled, then pressed, then hovered, then normal. Pressing and dragging
            // off keeps the pressed image until release, because bStisknuto stays set.
            if (!Enabled)
                BackgroundImage = imgZakazany;
            else if (bStisknuto)
                BackgroundImage = imgStisknuty;
            else if (bMysNad)
                BackgroundImage = imgZvyrazneny;
            else
                BackgroundImage = imgNormalni;
        }

        /// <summary>
        /// Enabling or disabling switches to or from the disabled image straight away.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Prekreslit();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            bMysNad = true;
            Prekreslit();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            bMysNad = false;
            Prekreslit();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            bStisknuto = true;
            Prekreslit();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bStisknuto = false;
            Prekreslit();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The null check skips raising the event when nobody has subscribed.
            if (TlacitkoStisknuto != null) TlacitkoStisknuto();
        }
    }
}
