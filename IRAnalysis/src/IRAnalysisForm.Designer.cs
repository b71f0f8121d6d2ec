using System.Drawing;

namespace IRAnalysis
{
    partial class IRAnalysisForm
    {
        private void comboBoxP1Name_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            string name = comboBoxP1Name.Items[comboBoxP1Name.SelectedIndex].ToString();
            if (name == dataGridShapes.referShortName)
            {
                TextBoxReferValue.Location = comboBoxP1Value.Location;
                TextBoxReferValue.Visible = true;
                comboBoxP1Value.Visible = false;

                dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, -1, -1);
                return;
            }

            this.curDeltaParam1 = dataGridShapes.DataLines.Find(t => t.name == name);
            if (this.curDeltaParam1 == null)
                return;
            TextBoxReferValue.Visible = false;

            if (curDeltaParam1.subs == null || curDeltaParam1.subs.Count == 0)
            {
                comboBoxP1Value.Visible = false;
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, -1);
                return;
            }

            this.comboBoxP1Value.SelectedIndexChanged -= new System.EventHandler(this.comboBoxP1Value_SelectedIndexChanged);
            comboBoxP1Value.Items.Clear();

            foreach (var sub in curDeltaParam1.subs)
            {
                comboBoxP1Value.Items.Add(sub.name);
            }
            comboBoxP1Value.SelectedIndex = 0;
            comboBoxP1Value.Visible = true;
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, 0);

            this.comboBoxP1Value.SelectedIndexChanged += new System.EventHandler(this.comboBoxP1Value_SelectedIndexChanged);
        }

        private void comboBoxP1Value_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            if (curDeltaParam1 == null || curDeltaParam1.subs == null || curDeltaParam1.subs.Count == 0)
                return;

            if (comboBoxP1Value.SelectedIndex >= curDeltaParam1.subs.Count)
                return;

            dataGridShapes.OnDeltaChange(curDeltaDataNo, 0, curDeltaParam1.no, comboBoxP1Value.SelectedIndex);
        }

        private void comboBoxP2Name_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            string name = comboBoxP2Name.Items[comboBoxP2Name.SelectedIndex].ToString();

            if (name == dataGridShapes.referShortName)
            {
                TextBoxReferValue.Location = comboBoxP2Value.Location;
                TextBoxReferValue.Visible = true;
                comboBoxP2Value.Visible = false;

                dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, -1, -1);
                return;
            }

            this.curDeltaParam2 = dataGridShapes.DataLines.Find(t => t.name == name);
            if (this.curDeltaParam2 == null)
                return;
            TextBoxReferValue.Visible = false;

            if (curDeltaParam2.subs == null || curDeltaParam2.subs.Count == 0)
            {
                comboBoxP2Value.Visible = false;
                dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, -1);
                return;
            }

            this.comboBoxP2Value.SelectedIndexChanged -= new System.EventHandler(this.comboBoxP2Value_SelectedIndexChanged);
            comboBoxP2Value.Items.Clear();

            foreach (var sub in curDeltaParam2.subs)
            {
                comboBoxP2Value.Items.Add(sub.name);
            }

            comboBoxP2Value.SelectedIndex = 0;
            comboBoxP2Value.Visible = true;
            dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, 0);
            this.comboBoxP2Value.SelectedIndexChanged += new System.EventHandler(this.comboBoxP2Value_SelectedIndexChanged);
        }

        private void TextBoxReferValue_TextChanged(object sender, System.EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
                return;

            string text = TextBoxReferValue.Text.Trim();

            float value = float.NaN;
            if (!float.TryParse(text, out value))
            {
                TextBoxReferValue.TextChanged -= new System.EventHandler(this.TextBoxReferValue_TextChanged);

                TextBoxReferValue.Text = dataGridShapes.referValue.ToString("0.00");

                TextBoxReferValue.TextChanged += new System.EventHandler(this.TextBoxReferValue_TextChanged);
                return;
            }

            dataGridShapes.OnReferValueChange(curDeltaDataNo, value);
        }

        private void panelDeltaEdit_VisibleChanged(object sender, System.EventArgs e)
        {
            if (!panelDeltaEdit.Visible)
            {
                timerDeltaEditClose.Enabled = false;
                return;
            }

            timerDeltaEditClose.Enabled = true;
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            panelDeltaEdit.Hide();
        }
        private void comboBoxP2Value_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (curDeltaParam2 == null || curDeltaParam2.subs == null || curDeltaParam2.subs.Count == 0)
                return;

            if (comboBoxP2Value.SelectedIndex >= curDeltaParam2.subs.Count)
                return;

            dataGridShapes.OnDeltaChange(curDeltaDataNo, 1, curDeltaParam2.no, comboBoxP2Value.SelectedIndex);
        }

        private void timerDeltaEditClose_Tick(object sender, System.EventArgs e)
        {
            Point point = MousePosition;
            point = panelDeltaEdit.PointToClient(point);
            if (!panelDeltaEdit.ClientRectangle.Contains(point))
            {
                panelDeltaEdit.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
