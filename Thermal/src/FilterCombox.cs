using System;
using System.Drawing;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// One row of the filter dialog's conditions: [join] [kind] [comparer] [value]
    /// [area comparer] [area percent] [×]. The join links the row to the one above (hidden for
    /// the first row); the area part shows only for the area-percent kind.
    /// </summary>
    public class FilterCombox : UserControl
    {
        public delegate void CloseButtonClick(object sender, EventArgs e);

        /// <summary>
        /// Called with this row as sender when its close button is clicked.
        /// </summary>
        public CloseButtonClick CloseButton_click;

        static readonly FilterJoin[] joins = { FilterJoin.AND, FilterJoin.OR };
        static readonly string[] joinTexts = { "并且", "或者" };
        static readonly FilterType[] types = { FilterType.Temp, FilterType.TempDiff, FilterType.AreaPercent };
        static readonly string[] typeTexts = { "温度", "温差", "区域占比" };
        static readonly FilterComparer[] comparers = { FilterComparer.Eque, FilterComparer.Lower, FilterComparer.LowerOrEque, FilterComparer.Higher, FilterComparer.HigerOrEque };
        static readonly string[] comparerTexts = { "=", "<", "<=", ">", ">=" };

        private ComboBox comboJoin, comboType, comboComparer, comboPercentComparer;
        private NumericUpDown numericDigits, numericPercent;
        private Label labelPercent;
        private Button buttonClose;

        public FilterCombox()
        {
            comboJoin = NewCombo(joinTexts);
            comboType = NewCombo(typeTexts);
            comboComparer = NewCombo(comparerTexts);
            numericDigits = NewNumeric(-1000, 10000);
            labelPercent = new Label() { Text = "占比", ForeColor = Color.White, BackColor = Color.Transparent };
            comboPercentComparer = NewCombo(comparerTexts);
            numericPercent = NewNumeric(0, 100);
            buttonClose = new Button() { Text = "×", Height = 24, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            buttonClose.FlatAppearance.BorderSize = 0;
            buttonClose.Click += buttonClose_Click;
            comboType.SelectedIndexChanged += comboType_SelectedIndexChanged;
            Controls.AddRange(new Control[] { comboJoin, comboType, comboComparer, numericDigits, labelPercent, comboPercentComparer, numericPercent, buttonClose });
            Size = new Size(500, 26);
            comboComparer.SelectedIndex = comboPercentComparer.SelectedIndex = Array.IndexOf(comparers, FilterComparer.HigerOrEque);
            PercentVisible = false;
        }

        /// <summary>
        /// The parts keep their places and widths whatever the dialog's font scaling does to
        /// the row, so rows from the designer and rows added later line up.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int[] lefts = { 0, 64, 152, 206, 290, 328, 382, 470 };
            int[] widths = { 60, 84, 50, 80, 36, 50, 70, 24 };
            Control[] parts = { comboJoin, comboType, comboComparer, numericDigits, labelPercent, comboPercentComparer, numericPercent, buttonClose };
            for (int i = 0; i < parts.Length; i++)
                parts[i].SetBounds(lefts[i], parts[i] == labelPercent ? 4 : 1, widths[i], 0, BoundsSpecified.Location | BoundsSpecified.Width);
        }

        ComboBox NewCombo(string[] items)
        {
            ComboBox combo = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(items);
            combo.SelectedIndex = 0;
            return combo;
        }

        NumericUpDown NewNumeric(int min, int max)
        {
            return new NumericUpDown() { Minimum = min, Maximum = max, DecimalPlaces = 2 };
        }

        /// <summary>Whether the row shows its close button.</summary>
        public bool Closable
        {
            get { return closable; }
            set { closable = buttonClose.Visible = value; }
        }
        bool closable = true, joinVisible = true, percentVisible;

        /// <summary>Whether the join to the row above is shown.</summary>
        public bool JoinVisible
        {
            get { return joinVisible; }
            set { joinVisible = comboJoin.Visible = value; }
        }

        /// <summary>Whether the area comparer and percent are shown.</summary>
        public bool PercentVisible
        {
            get { return percentVisible; }
            set { percentVisible = labelPercent.Visible = comboPercentComparer.Visible = numericPercent.Visible = value; }
        }

        public FilterJoin Join
        {
            get { return comboJoin.SelectedIndex < 0 ? FilterJoin.NONE : joins[comboJoin.SelectedIndex]; }
            set { comboJoin.SelectedIndex = Array.IndexOf(joins, value); }
        }

        public FilterType Type
        {
            get { return comboType.SelectedIndex < 0 ? FilterType.NONE : types[comboType.SelectedIndex]; }
            set { comboType.SelectedIndex = Array.IndexOf(types, value); }
        }

        /// <summary>Comparer of the temperature (or difference) with Digits.</summary>
        public FilterComparer Comparer
        {
            get { return comboComparer.SelectedIndex < 0 ? FilterComparer.NONE : comparers[comboComparer.SelectedIndex]; }
            set { comboComparer.SelectedIndex = Array.IndexOf(comparers, value); }
        }

        /// <summary>Comparer of the share of matching pixels with PercentDigits.</summary>
        public FilterComparer PercentComparer
        {
            get { return comboPercentComparer.SelectedIndex < 0 ? FilterComparer.NONE : comparers[comboPercentComparer.SelectedIndex]; }
            set { comboPercentComparer.SelectedIndex = Array.IndexOf(comparers, value); }
        }

        public decimal Digits
        {
            get { return numericDigits.Value; }
            set { numericDigits.Value = Math.Min(Math.Max(value, numericDigits.Minimum), numericDigits.Maximum); }
        }

        /// <summary>Share of the image in percent (0-100).</summary>
        public decimal PercentDigits
        {
            get { return numericPercent.Value; }
            set { numericPercent.Value = Math.Min(Math.Max(value, numericPercent.Minimum), numericPercent.Maximum); }
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool area = Type == FilterType.AreaPercent;
            PercentVisible = area;
            if (area && PercentComparer == FilterComparer.NONE)
                PercentComparer = FilterComparer.HigerOrEque;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (CloseButton_click != null)
                CloseButton_click(this, e);
        }
    }
}
