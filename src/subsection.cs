/*
 * Holds one gradebook column: a name label and a point-value box above a fixed array of
 * per-student cells, with an average label below them, plus the drag-to-select logic that acts on
 * every column. set_controls places the controls by pixel offsets and fills the cells,
 * add_controls and rem_controls attach them to or detach them from the main form, and calcave
 * recomputes the mean, standard deviation and average label from the cells' numeric values. A
 * press on either header box anchors a drag point in form coordinates and clears the selection of
 * every cell in every subsection. Later moves select the cells inside the dragged rectangle and
 * scroll the form near its edges. Only the name, points, index and row are serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace ElreMex
{
	[Serializable()]
	public class subsection
		: System.Runtime.Serialization.ISerializable
	{
		public string subname = "";
		public double points = 0;
		public int index = 0;	
		public int row = 0;
		/// <summary>
		/// Fixed capacity of 200 cells, indexed by student; every loop runs to gbook.nstu, so that
		/// count must stay at or below 200.
		/// </summary>
		public datacell[] txb_svalin = new datacell[200];
		public lval lbl_sub;
		public sval lbl_pval;
		public Label lbl_ave = new Label();
		public int secindex;
		public double stddev;
		public double mean;
		/// <summary>
		/// Graphics created from the main form in both constructors; destroy disposes it.
		/// </summary>
		public System.Drawing.Graphics Grid;
		/// <summary>
		/// True between a non-right-button press on a header box and the next release; moves only
		/// select while it is set.
		/// </summary>
		public bool mdown = false;
		public System.Drawing.Point fp = new System.Drawing.Point();
		public System.Drawing.Point lp = new System.Drawing.Point();
		/// <summary>
		/// Last scroll offset read from the form, kept positive while the scroll code adds steps to
		/// it.
		/// </summary>
		public System.Drawing.Point scrollpos = new System.Drawing.Point();
		/// <summary>
		/// Set when the pointer is in an edge band over an unselected cell, and cleared once that
		/// scroll is done.
		/// </summary>
		public bool scroll = false;



		/// <summary>
		/// Creates cells for the current student count, then the two header boxes, and routes their
		/// mouse events to this object so a drag can start from either box.
		/// </summary>
		public subsection(int prow)
		{			
			row = prow;			
			for(int i=0;i<mygradebookmain.gbook.nstu;i++)
			{
				txb_svalin[i] = new datacell(i);
				txb_svalin[i].MaxLength = 256;
			}
			
			lbl_pval = new sval(this);			
			
			lbl_sub = new lval(this);
			lbl_sub.MouseDown += new MouseEventHandler(this.OnMouseDown);
			lbl_sub.MouseUp += new MouseEventHandler(this.OnMouseUp);
			lbl_sub.MouseMove += new MouseEventHandler(this.OnMouseMove);

			lbl_pval.MouseDown += new MouseEventHandler(this.OnMouseDown);
			lbl_pval.MouseUp += new MouseEventHandler(this.OnMouseUp);
			lbl_pval.MouseMove += new MouseEventHandler(this.OnMouseMove);

			Grid = mygradebookmain.mainform.CreateGraphics();
		}
		public void destroy()
		{
			Grid.Dispose();
		}
		// ISerialize stuff
		public virtual void GetObjectData(SerializationInfo si, StreamingContext sc)
		{
			
			si.AddValue("subname", this.subname, this.subname.GetType());
			si.AddValue("points",this.points,this.points.GetType());
			si.AddValue("index",this.index, this.index.GetType());
			si.AddValue("row",this.row, this.row.GetType());
		}

		/// <summary>
		/// Restores the four stored fields and rebuilds the header boxes and their handlers, but
		/// creates no cells, so the txb_svalin slots stay null here; set_controls and the mouse
		/// handlers index them, so they must be filled before use.
		/// </summary>
		public subsection(SerializationInfo info, StreamingContext ctxt)
		{
			this.subname="";
			this.points=0;
			this.index=0;	
			this.row=0;
			txb_svalin = new datacell[200];			
			lbl_ave = new Label();
			mdown = false;
			fp = new System.Drawing.Point();
			lp = new System.Drawing.Point();
			scrollpos = new System.Drawing.Point();
			scroll = false;
			mx = 0;
			my = 0;
			clr = false;
			
			this.subname = (string)info.GetValue("subname", this.subname.GetType());
			this.points = (double)info.GetValue("points",this.points.GetType());
			this.index = (int)info.GetValue("index",this.index.GetType());			
			this.row = (int)info.GetValue("row", this.row.GetType());
						
			lbl_pval = new sval(this);			
			
			lbl_sub = new lval(this);
			lbl_sub.MouseDown += new MouseEventHandler(this.OnMouseDown);
			lbl_sub.MouseUp += new MouseEventHandler(this.OnMouseUp);
			lbl_sub.MouseMove += new MouseEventHandler(this.OnMouseMove);

			lbl_pval.MouseDown += new MouseEventHandler(this.OnMouseDown);
			lbl_pval.MouseUp += new MouseEventHandler(this.OnMouseUp);
			lbl_pval.MouseMove += new MouseEventHandler(this.OnMouseMove);

			Grid = mygradebookmain.mainform.CreateGraphics();
		}
		public void OnMouseDown(object sender, MouseEventArgs e)
		{
			// A right-button press neither starts a drag nor clears the selection.
			if(e.Button != MouseButtons.Right)
			{
			this.mdown = true;
			
			// e.X and e.Y are relative to the label that was pressed, so its Left and Top are
			// added.
			mx = ((Control)sender).Left+e.X;
			my = ((Control)sender).Top+e.Y;
			
			// Clears the selection of every cell in every section, not just in this column.
			for(int is_=0;is_<mygradebookmain.gbook.nstu;is_++)
			{
				for(int sec_=0;sec_<mygradebookmain.gbook.nsections;sec_++)
				{
					for(int subsec_=0;subsec_<mygradebookmain.gbook.sections[sec_].nsubsec;subsec_++)
						mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].uselect();
				}
			}
			}
			// Recorded for every button, the right one included.
			scrollpos = mygradebookmain.mainform.AutoScrollPosition;
			
		}
		/// <summary>
		/// Drag anchor in form client coordinates; the scroll code shifts it by the distance
		/// scrolled, so it keeps pointing at the same cell.
		/// </summary>
		public int mx=0;
		public int my=0;
		/// <summary>
		/// While false, each leftward move rewrites fp and lp.
		/// </summary>
		public bool clr=false;
		public void OnMouseUp(object sender, MouseEventArgs e)
		{
			mdown = false;		
		
			scrollpos = mygradebookmain.mainform.AutoScrollPosition;
			scroll = false;
		}
		public void OnMouseMove(object sender, MouseEventArgs e)
		{	
			bool bscroll = false;
			// The tests below add lbl_pval's Left and Top to e, so the events of lbl_sub are first
			// moved into lbl_pval's frame.
			e = new MouseEventArgs(e.Button, e.Clicks, e.X+((Control)sender).Left-lbl_pval.Left, e.Y+((Control)sender).Top-lbl_pval.Top, e.Delta);
			// Only a drag moving below the anchor does anything; a pointer level with or above the
			// anchor, or at exactly the anchor's x, changes nothing.
			if(this.mdown)
			{ 
							
				///////////////////////////////////			
				//  If moving the mouse left to right
				//  
				///////////////////////////////////
				if((e.X+lbl_pval.Left) > mx && (e.Y+lbl_pval.Top) > my)
				{
					// bscroll lets this event scroll the form at most once, on one axis, however
					// many cells qualify.
					bscroll = true;
					for(int is_=0;is_<mygradebookmain.gbook.nstu;is_++)
					{
						for(int sec_=0;sec_<mygradebookmain.gbook.nsections;sec_++)
						{
							for(int subsec_=0;subsec_<mygradebookmain.gbook.sections[sec_].nsubsec;subsec_++)
							{
								int l = mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].Left;
								int t = mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].Top;
								int r = mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].Right;
					
								// A cell is inside when its right edge is past the anchor x, its
								// left edge is before the pointer x and its top lies between the
								// anchor y and the pointer y; with anchor (200,100) and pointer
								// (320,180), a cell spanning x 180 to 230 with top 120 is
								// selected.
								if(r > mx && l <(lbl_pval.Left+e.X) && t > my && t <(lbl_pval.Top+e.Y))
								{
									//Scroll Down - 
									if(((lbl_pval.Top+e.Y) > mygradebookmain.mainform.Height-100 )||((e.X+lbl_pval.Left) > mygradebookmain.mainform.Width-100))
										scroll = true;
								
									// No scroll over a cell that is already selected, so scrolling
									// stops while the pointer rests on cells it has already taken.
									if(mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].selected == true)
										scroll = false;
								
									if(scroll == true)
									{
										if(scrollpos.Y<0)
											scrollpos.Y = scrollpos.Y*-1;									

										// step is how far the pointer is inside the bottom band,
										// and the scroll moves four times that; with form height
										// 600 and pointer y 530, step is 30 and the scroll is 120
										// pixels.
										int step = ((e.Y+lbl_pval.Top)-(mygradebookmain.mainform.Height-100));
									
										// The AutoScrollPosition getter returns negated offsets
										// while the setter takes positive ones, hence the sign
										// flips before step is added.
										scrollpos = mygradebookmain.mainform.AutoScrollPosition;
										if(scrollpos.Y<0)
											scrollpos.Y = scrollpos.Y*-1;
										if(scrollpos.X<0)
											scrollpos.X = scrollpos.X*-1;
										int old = 0;
									
										if(e.Y+lbl_pval.Top > mygradebookmain.mainform.Height-100)
										{
											if(bscroll==true)
											{
											old = scrollpos.Y;
											scrollpos.Y += step*4;
											mygradebookmain.mainform.AutoScrollPosition = scrollpos;
											// Moves the anchor up by the distance actually
											// scrolled, which can be less than requested at the
											// end of the scroll range.
											my-= mygradebookmain.mainform.AutoScrollPosition.Y*-1 - old;
											bscroll = false;
											}
										}
										
										// Horizontal step is the distance past the right band's
										// edge, taken as a positive number.
										step = (e.X+lbl_pval.Left)-(mygradebookmain.mainform.Width-100);
										if(step<0)
											step*=-1;
									
										if(scrollpos.X<0)
											scrollpos.X = scrollpos.X*-1;
										if(scrollpos.Y<0)
											scrollpos.Y = scrollpos.Y*-1;
								
										if(e.X+lbl_pval.Left>mygradebookmain.mainform.Width-100)
										{
											if(bscroll==true)
											{
											old = scrollpos.X;
											scrollpos.X += step*4;
											mygradebookmain.mainform.AutoScrollPosition = scrollpos;
											mx-= mygradebookmain.mainform.AutoScrollPosition.X*-1 - old;
											bscroll = false;
											}
									    }
									    scroll = false;	
									}
									mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].tselect();
								}
								else
								{	
									mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].uselect();
								}
							}
						}
					}
					// Returning keeps the leftward branch from also running in this event after a
					// scroll has shifted mx.
					return;
				}		
				
				///////////////////////////////////			
				//  If are moving the mouse back to the left
				//  
				///////////////////////////////////
				if((e.X+lbl_pval.Left) < mx && (e.Y+lbl_pval.Top) > my)
				{
					bscroll = true;
					if(clr==false)
					{
						// fp takes the rectangle's top-left corner and lp its width and height;
						// anchor (300,100) and pointer (220,160) give fp (220,100) and lp (80,60).
						fp.X = lbl_pval.Left+e.X;
						fp.Y = my;
						lp.X = mx-(lbl_pval.Left+e.X);
						lp.Y = (lbl_pval.Top+e.Y)-my;
					}
					
					for(int is_=0;is_<mygradebookmain.gbook.nstu;is_++)
					{
						for(int sec_=0;sec_<mygradebookmain.gbook.nsections;sec_++)
						{
							for(int subsec_=0;subsec_<mygradebookmain.gbook.sections[sec_].nsubsec;subsec_++)
							{
								int l = mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].Left;
								int t = mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].Top;
						
								
								// Leftward test: the cell's left edge lies between 25 pixels left
								// of the pointer x and the anchor x, and its top lies between 15
								// pixels above the anchor y and the pointer y.
								if(mx > l && (l+25) > (lbl_pval.Left+e.X) && (t+15) > my && t < (lbl_pval.Top+e.Y))
								{
									//Scroll Down 
									if(((lbl_pval.Top+e.Y) > mygradebookmain.mainform.Height-100 )||((e.X+lbl_pval.Left) < 100 ))
										scroll = true;
							
									if(mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].selected == true)
										scroll = false;
								
									if(scroll == true)
									{
										scrollpos = mygradebookmain.mainform.AutoScrollPosition;
										if(scrollpos.Y<0)
											scrollpos.Y = scrollpos.Y*-1;
										if(scrollpos.X<0)
											scrollpos.X = scrollpos.X*-1;

										int step = 0;
										int old =0;
									
										step = ((e.Y+lbl_pval.Top)-(mygradebookmain.mainform.Height-100));
											
										if(e.Y+lbl_pval.Top > mygradebookmain.mainform.Height-100)
										{
											if(bscroll==true)
											{
											old = scrollpos.Y;
											scrollpos.Y += step*4;
											mygradebookmain.mainform.AutoScrollPosition = scrollpos;
											my-= mygradebookmain.mainform.AutoScrollPosition.Y*-1 - old;
											bscroll = false;
											}
										}

										// The left band is the first 100 pixels of the form; the
										// scroll moves left by four times the distance the pointer
										// is into it.
										step = ((e.X+lbl_pval.Left)-100);
										if(step<0)
											step*=-1;
									
										if(scrollpos.X<0)
											scrollpos.X = scrollpos.X*-1;
										if(scrollpos.Y<0)
											scrollpos.Y = scrollpos.Y*-1;
								
										if(e.X+lbl_pval.Left < 100)
										{
											if(bscroll==true)
											{
											old = scrollpos.X;
											scrollpos.X -= step*4;
											mygradebookmain.mainform.AutoScrollPosition = scrollpos;
											mx-= mygradebookmain.mainform.AutoScrollPosition.X*-1 - old;
											bscroll = false;
											}
									    }
									    scroll = false;
										
									}
									mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].tselect();
								}
								else
								{	
									mygradebookmain.gbook.sections[sec_].subsections[subsec_].txb_svalin[is_].uselect();
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// srow is used as the x coordinate and scol as the y offset, and w sets the cell width;
		/// with scol 0, lbl_sub goes to y 31, lbl_pval to 49, the first cell to 72 with each next
		/// cell 20 lower, and lbl_ave to 72 plus 20 per student.
		/// </summary>
		public void set_controls(int w, int srow, int scol) // sets up the layout of controls on the board
		{
			int toadd = 31;			
			row = srow;
			
			toadd = scol + 31;
			lbl_sub.Location = new System.Drawing.Point(srow,toadd);
			lbl_pval.Height = 15;
			lbl_pval.Text = points.ToString();
			lbl_pval.Width = 30;
			lbl_pval.ForeColor = Color.DarkGreen;
			lbl_sub.ForeColor = Color.DarkBlue;
			lbl_pval.BackColor = Color.White;
			lbl_sub.BackColor = Color.White;

			lbl_sub.TabIndex = 3000;
			lbl_pval.TabIndex = 3001;
			lbl_ave.TabIndex = 3002;

			lbl_ave.Height = 15;
			toadd += 18;
			lbl_pval.Location = new System.Drawing.Point(srow,toadd);

			lbl_sub.Height = 15;
				// A column left of x 40 is the student-name column: its header boxes are blanked
				// and its average label carries the caption.
				if(srow<40)
					{		
						lbl_ave.Width = 100;
						lbl_ave.Text = "AVERAGES---->";
						lbl_sub.Text = "";
						lbl_pval.Text = "";
					}
				else
					{
						lbl_ave.Width = 30;
						lbl_sub.Width = 30;
						// The stored name itself is upper-cased, so it is serialized in that form.
						subname = subname.ToUpper();
						lbl_sub.Text = this.subname;			
					}
				
			toadd+=23;
			int width = srow;			
			for(int ctr=0;ctr<mygradebookmain.gbook.nstu;ctr++)
			{
				txb_svalin[ctr].Width = w;
				txb_svalin[ctr].Height = 20;	
				txb_svalin[ctr].Location = new System.Drawing.Point(width,toadd);
				txb_svalin[ctr].cparent = secindex;							
				if(srow>40)
					{	
						// Scores show at most four characters, so 87.25 appears as 87.2; MaxLength
						// 4 limits typing to the same width.
						double dval = txb_svalin[ctr].dval;
						txb_svalin[ctr].Text = dval.ToString();
						txb_svalin[ctr].MaxLength = 4;
								if(txb_svalin[ctr].Text.Length>4)
									txb_svalin[ctr].Text = dval.ToString().Substring(0,4);
							
						// A score above the column's point value is shown in red.
						if(txb_svalin[ctr].dval>points)
							txb_svalin[ctr].ForeColor = Color.Red;
						else
							txb_svalin[ctr].ForeColor = Color.Black;
					}
				else
					{
						// The names column shows each cell's student name instead of a number.
						txb_svalin[ctr].Text = txb_svalin[ctr].stuname;
					}

				toadd += 20;
			}
			lbl_ave.Location = new System.Drawing.Point(width,toadd);
		}
		public void rem_controls()
		{
			mygradebookmain.mainform.Controls.Remove(lbl_pval);
			mygradebookmain.mainform.Controls.Remove(lbl_sub);
			mygradebookmain.mainform.Controls.Remove(lbl_ave);
			for(int ctr=0;ctr<mygradebookmain.gbook.nstu;ctr++)
			{
				mygradebookmain.mainform.Controls.Remove(txb_svalin[ctr]);
			}
		}
		/// <summary>
		/// Attaches the header controls and the first nstu cells to the main form; those cells must
		/// already exist.
		/// </summary>
		public void add_controls()
		{
			mygradebookmain.mainform.Controls.AddRange(new System.Windows.Forms.Control[] { lbl_pval, lbl_sub, lbl_ave});
			for(int ctr=0;ctr<mygradebookmain.gbook.nstu;ctr++)
			{
				mygradebookmain.mainform.Controls.AddRange(new System.Windows.Forms.Control[] { txb_svalin[ctr]});
			}
		}
		/// <summary>
		/// Returns 1 without changes when there are no students; otherwise it averages the cells'
		/// dval and takes the standard deviation as the square root of the absolute value of mean
		/// squared minus mean of squares; values 2 and 4 give mean 3, mean of squares 10 and stddev
		/// 1.
		/// </summary>
		public int calcave()
		{
			if(mygradebookmain.gbook.nstu == 0)
				return 1;
			double tot = 0;	
			double totsq = 0;
			for(int cs =0;cs<mygradebookmain.gbook.nstu;cs++)
			{				
				tot+=txb_svalin[cs].dval;	
				totsq+=txb_svalin[cs].dval*txb_svalin[cs].dval;				
			}
			tot /= mygradebookmain.gbook.nstu;
			// A mean of exactly -999 returns 0 and leaves mean, stddev and the label unchanged.
			if(tot == -999)
				return 0;
			mean = tot;
			double msq = mean*mean;
			double xsq = totsq/mygradebookmain.gbook.nstu;
			xsq = msq - xsq;
			if(xsq<0)
				xsq*=-1;
			stddev = System.Math.Sqrt(xsq);
			// The label keeps four characters, so 83.333 shows as 83.3.
			string u = tot.ToString();
			if(u.Length>4)
				lbl_ave.Text = u.Remove(4,u.Length-4);
			else
				lbl_ave.Text = u;
			// Column index 2 of the last section shows no average.
			if(secindex==mygradebookmain.gbook.nsections-1 && index == 2)
				lbl_ave.Text = "";
			return 1;
		}
 	}
}
