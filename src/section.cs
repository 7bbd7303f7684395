/*
 * Models one gradebook section: its name, weight percent, position index, and up to 60
 * subsections, plus a button shown on the main form. Serialization stores six scalar fields; the
 * loading constructor builds new controls and an empty subsection array, so subsections have to be
 * added again through addsubfunc. set_controls lays out the section button and then each
 * subsection left to right, and add_controls and rem_controls attach or detach them on the main
 * form. Clicking the button opens an editor chosen by the section's index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using MSChart20Lib;
using System.Runtime.Serialization;

namespace ElreMex
{
    [Serializable()]
    public class section : ISerializable
    {
        public string secname = "";
        public int type;
        public int percent = 0;
        public int index = 0;
        public int nsubsec = 0;
        public int row = 0;
        public Label lbl_sec = new System.Windows.Forms.Label();
        public Button btn_sec = new System.Windows.Forms.Button();
        /// <summary>
        /// Fixed capacity of 60; addsubfunc fills a slot at the position it is given, and the loops
        /// below read only the first nsubsec entries.
        /// </summary>
        public subsection[] subsections = new subsection[60];

        public section(string name, int pindex, int ttype)
        {
            type = ttype;
            index = pindex;
            secname = name;

            // The handler is wired here and again in the deserialization constructor, because each
            // constructor creates its own button.
            btn_sec.Click += new System.EventHandler(add_edit_Click);
        }

        /// <summary>
        /// Only these six values are written; labels, buttons and subsections are not saved.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo si, StreamingContext sc)
        {
            si.AddValue("secname", secname, secname.GetType());
            si.AddValue("percent", percent, percent.GetType());
            si.AddValue("index", index, index.GetType());
            si.AddValue("nsubsec", nsubsec, nsubsec.GetType());
            si.AddValue("row", row, row.GetType());
            si.AddValue("type", type, type.GetType());
        }

        /// <summary>
        /// Resets each field and builds new controls before reading the saved values, so the
        /// subsection array starts empty and nsubsec still holds the saved count.
        /// </summary>
        public section(SerializationInfo info, StreamingContext ctxt)
        { 
            secname = "";
            percent = 0;
            index = 0;
            nsubsec = 0;
            row = 0;
            lbl_sec = new System.Windows.Forms.Label();
            btn_sec = new System.Windows.Forms.Button();
            subsections = new subsection[60];

            secname = (string)info.GetValue("secname", secname.GetType());
            percent = (int)info.GetValue("percent", (percent.GetType()));
            index = (int)info.GetValue("index", (index).GetType());
            nsubsec = (int)info.GetValue("nsubsec", nsubsec.GetType());
            row = (int)info.GetValue("row", row.GetType());
            type = (int)info.GetValue("type", type.GetType());
            btn_sec.Click += new System.EventHandler(add_edit_Click);
        }
        /// <summary>
        /// Index 0 is the student column and opens editstu; the last section (nsections - 1) is the
        /// total and opens totaledit; any other section opens addedit.
        /// </summary>
        public void add_edit_Click(object sender, EventArgs e)
        {
            if (index == 0)
            {
                Form f = new editstu(index);
                f.ShowDialog();
                f.Dispose();
                return;
            }
            else if (index == mygradebookmain.gbook.nsections - 1)
            {
                Form f = new totaledit(index);
                f.ShowDialog();
                f.Dispose();
                return;
            }

            addedit dlg = new addedit(index);
            dlg.ShowDialog();
            if (dlg.DialogResult == DialogResult.OK)
            {
                if (dlg.ischange)
                {
                    mygradebookmain.mainform.haschanged = true;
                }
                // Percent is copied from the dialog's track bar whenever it returns OK, even if
                // ischange is false.
                this.percent = dlg.trackBar1.Value;
                if (dlg.needtoredraw)
                {
                    // Recalculates, lays out the whole gradebook again from x 30, then
                    // recalculates once more.
                    mygradebookmain.gbook.calculate();
                    mygradebookmain.gbook.set_controls(30);
                    mygradebookmain.gbook.calculate();
                }
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Label text: "Name:" in the student section, the full name for a total, otherwise the
        /// name's first letter plus a 1-based number, e.g. "Quiz" at pindex 2 gives "Q3". pname[0]
        /// throws on an empty name.
        /// </summary>
        public void addsubfunc(string pname, int ppoints, int pindex, bool pistotal)
        {
            this.subsections[pindex] = new subsection(this.row);
            this.subsections[pindex].points = ppoints;
            this.subsections[pindex].subname = pname;
            if (index == 0)
                this.subsections[pindex].lbl_sub.Text = "Name:";
            else if (pistotal == true)
            {
                this.subsections[pindex].lbl_sub.Text = pname;
            }
            else
            {
                this.subsections[pindex].lbl_sub.Text = pname[0] + (1 + pindex).ToString();
            }
            this.nsubsec++;
        }
        /// <summary>
        /// srow is used as the x coordinate and advances by 33 for each subsection, so subsections
        /// sit side by side.
        /// </summary>
        public void set_controls(int srow, int scol)
        {
            this.row = srow;
            int xtext = 0;
            this.lbl_sec.Height = 15;
            this.lbl_sec.Width = 120;
            this.btn_sec.Height = 17;
            this.btn_sec.Width = 102;
            this.btn_sec.Location = new Point(srow, scol + 11);
            this.btn_sec.TabStop = false;
            this.btn_sec.FlatStyle = FlatStyle.Popup;
            this.btn_sec.BackColor = Color.LightSteelBlue;
            this.btn_sec.ForeColor = Color.Black;

            secname = secname.ToUpper();
            this.lbl_sec.Text = this.percent.ToString() + "% " + this.secname;
            // A button placed left of x 40 is labelled "STUDENTS" instead of its percent and name.
            if (this.btn_sec.Left < 40) this.btn_sec.Text = "STUDENTS";
            else this.btn_sec.Text = this.lbl_sec.Text;
            if (index != 0 && nsubsec > 3)
            {
                // Widens the button to span its subsections, e.g. 5 subsections give 5 * 33 - 1 =
                // 164.
                this.btn_sec.Width = nsubsec * 33 - 1;
            }

            this.lbl_sec.Refresh();
            this.lbl_sec.ForeColor = Color.DarkBlue;

            // The total section's button turns red when its percent is not 100.
            if ((percent != 100) && (index == mygradebookmain.gbook.nsections - 1))
                this.btn_sec.ForeColor = Color.Red;
            for (int j = 0; j < nsubsec; j++)
            {
                // The student section keeps the button at 102 and uses a text offset of 100; the
                // other sections use 30.
                if (index == 0)
                {
                    this.btn_sec.Width = 102;
                    xtext = 100;
                }
                else
                {
                    xtext = 30;
                }
                this.subsections[j].index = j;
                this.subsections[j].secindex = this.index;
                this.subsections[j].set_controls(xtext, srow, scol);
                srow += 33;
            }
        }
        /// <summary>
        /// Removes only the button and the subsections' controls; lbl_sec is never added to the
        /// form here.
        /// </summary>
        public void rem_controls()
        {
            frm_main mm = mygradebookmain.mainform;
            mm.Controls.Remove(this.btn_sec);
            for (int j = 0; j < nsubsec; j++)
                this.subsections[j].rem_controls();
        }
        public void add_controls()
        {
            frm_main mm = mygradebookmain.mainform;

            mm.Controls.AddRange(new System.Windows.Forms.Control[]
                {
                   this.btn_sec,
                });
            for (int j = 0; j < nsubsec; j++)
                this.subsections[j].add_controls();
        }

    }
}
