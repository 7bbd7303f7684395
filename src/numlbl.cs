/*
 * A Label that starts a rubber-band selection of grade cells on the main form. Pressing the mouse
 * on it clears every txb_svalin box of every subsection in gbook, and dragging selects the boxes
 * inside the area spanned from the press point. Mouse positions are moved into the parent's client
 * space by adding Left and Top. While dragging near the form's edges, it scrolls mainform and
 * shifts the start point by the distance really scrolled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreMex
{
	public class numlbl : System.Windows.Forms.Label
	{
		public System.Drawing.Graphics Grid;
		public int index;
		public bool mdown=false;
		public Point fp = new Point();
		public Point lp = new Point();
		public int mx=0;
		public int my=0;
		public bool selected = false;
		public Point scrollpos = new Point();
		public bool scroll=false;

		public numlbl(int i)
		{
			MouseDown += new MouseEventHandler(OnMouseDown);
			MouseUp += new MouseEventHandler(OnMouseUp);
			MouseMove += new MouseEventHandler(OnMouseMove);
			// Grid draws on the main form's surface, not on the label's own.
			Grid = mygradebookmain.mainform.CreateGraphics();
			index=i;
		}
		// The Graphics made in the constructor is released with the label.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Grid.Dispose();
			}
			base.Dispose(disposing);
		}
		public void OnMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any press marks the label selected; a right press then returns before the cells are
			// cleared or a drag starts.
			selected=true;
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				return;
			}
			for (int i=0; i<mygradebookmain.gbook.nstu; i++)
			{
				for (int j=0; j<mygradebookmain.gbook.nsections; j++)
				{
					for (int k=0; k<mygradebookmain.gbook.sections[j].nsubsec; k++)
					{
						mygradebookmain.gbook.sections[j].subsections[k].txb_svalin[i].uselect();
					}
				}
			}
			selected=true;
			mdown=true;
			// mx and my are the press point in the parent's coordinates, the fixed corner of the
			// drag area.
			mx=Left+e.X;
			my=Top+e.Y;
			scrollpos = mygradebookmain.mainform.AutoScrollPosition;

		}
		public void OnMouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mdown=false;
			scrollpos = mygradebookmain.mainform.AutoScrollPosition;
			scroll=false;
		}
		public void OnMouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool bscroll = false;
			// The branch depends on where the pointer lies against the press point; if it equals
			// mx or my exactly, no branch matches and the selection stays as it was.
			if (mdown==true)
			{
				if (e.X+Left > mx && e.Y+Top > my)
				{
					bscroll=true;
					for (int usr=0; usr<mygradebookmain.gbook.nstu; usr++)
					{
						for (int gsec=0; gsec<mygradebookmain.gbook.nsections; gsec++)
						{
							for (int gssec=0; gssec<mygradebookmain.gbook.sections[gsec].nsubsec; gssec++)
							{
								int minx=mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].Left;
								int miny=mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].Top;
								int maxx=mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].Right;
								// A cell is taken when its horizontal span overlaps the drag's and
								// its top lies between my-15 and the pointer. All other cells are
								// unselected, so the selection follows the current area.
								if (maxx > mx && minx < Left+e.X 
									&& miny+15 > my && miny < Top+e.Y)
								{
									// AutoScrollPosition reads back negative offsets but is set
									// with positive ones, hence the sign flips before scrolling.
									if (scrollpos.Y<0)
									{
										scrollpos.Y=scrollpos.Y*-1;
									}
									if (Top+e.Y > mygradebookmain.mainform.Height-100
										||(e.X+Left > mygradebookmain.mainform.Width
										&& mygradebookmain.mainform.AutoScrollPosition.Y < mygradebookmain.mainform.Height-100))
									{
										scroll=true;
									}
									// Scrolling waits for a cell not yet selected, so cells
									// already inside the area do not trigger it.
									if (mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].selected)
									{
										scroll=false;
									}
									if (scroll)
									{
										// step is how far the pointer is past Height-100; with
										// Height 600 and the pointer at y 520, step is 20 and the
										// form is asked to scroll 80 pixels down.
										int step=e.Y+Top-(mygradebookmain.mainform.Height-100);
										scrollpos = mygradebookmain.mainform.AutoScrollPosition;
										if (scrollpos.Y<0)
										{
											scrollpos.Y=scrollpos.Y*(-1);
										}
										if (scrollpos.X<0)
										{
											scrollpos.X=scrollpos.X*-1;
										}
										int prev=0;
										if (e.Y+Top > mygradebookmain.mainform.Height-100)
										{
											if (bscroll)
											{
												prev=scrollpos.Y;
												scrollpos.Y += step*4;
												mygradebookmain.mainform.AutoScrollPosition=scrollpos;
												// The start point moves up by the distance really
												// scrolled, so the box stays on the same cells. bscroll
												// limits this to one scroll per axis for each mouse
												// event.
												my -= (mygradebookmain.mainform.AutoScrollPosition.Y*-1-prev);
												bscroll=false;
												if (prev != mygradebookmain.mainform.AutoScrollPosition.Y*-1)
												{
													mygradebookmain.mainform.Refresh();
												}
											}
										}
										step = e.X+Left-(mygradebookmain.mainform.Width-100);
										if (e.X+Left > mygradebookmain.mainform.Width-100)
										{
											if (bscroll)
											{
												prev=scrollpos.X;
												scrollpos.X += step*4;
												mygradebookmain.mainform.AutoScrollPosition=scrollpos;
												mx -= (mygradebookmain.mainform.AutoScrollPosition.X*-1-prev);
												bscroll=false;
												if (prev != mygradebookmain.mainform.AutoScrollPosition.X*-1)
												{
													mygradebookmain.mainform.Refresh();
												}
											}
										}
										scroll=false;
									}
									
									mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].tselect();
								}
								else
								{
									mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[usr].uselect();
								}
							
							}//for each subjsection
						}//for each section
					}//for each user
					return;
				}
				// Dragging down and to the left changes nothing.
				if (e.X+Left < mx && e.Y+Top > my)
				{
					return;
				}
				if (e.Y+Top < my && e.X+Left < mx)
				{
					for (int u=0; u<mygradebookmain.gbook.nstu; u++)
					{
						for (int gp=0; gp<mygradebookmain.gbook.nsections;gp++)
						{
							for (int gsp=0; gsp<mygradebookmain.gbook.sections[gp].nsubsec; gsp++)
							{
								int lefts= mygradebookmain.gbook.sections[gp].subsections[gsp].txb_svalin[u].Left;
								int tops = mygradebookmain.gbook.sections[gp].subsections[gsp].txb_svalin[u].Top;
								int bot = mygradebookmain.gbook.sections[gp].subsections[gsp].txb_svalin[u].Bottom;
								// Up and left: a cell is taken when its left edge lies between the
								// pointer minus 25 and mx, its top is below the pointer and its
								// bottom is above my+15. No scrolling happens here.
								if (mx > lefts && lefts+25 > e.X+Left 
									&& bot < my+15 && tops > e.Y+Top)
								{
									mygradebookmain.gbook.sections[gp].subsections[gsp].txb_svalin[u].tselect();
								}
								else
								{
									mygradebookmain.gbook.sections[gp].subsections[gsp].txb_svalin[u].uselect();
								}
							}
						}
					}
					return;
				}
				// Drag up and right: selects cells and may scroll up, within 100 pixels of the
				// form's top, or right.
				if (e.Y+Top < my && e.X+Left > mx)
				{
					bscroll=true;
					for (int use=0; use<mygradebookmain.gbook.nstu; use++)
					{
						for (int gsec=0; gsec<mygradebookmain.gbook.nsections; gsec++)
						{
							for (int gssec=0; gssec<mygradebookmain.gbook.sections[gsec].nsubsec; gssec++)
							{
								int lefts= mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].Left;
								int tops = mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].Top;
								int bot = mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].Bottom;
								// Up and right: a cell is taken when its left edge lies between
								// mx-25 and the pointer, its bottom is above my+15 and its top
								// plus 15 is below the pointer.
								if (mx-25 < lefts && lefts < e.X+Left
									&& bot < my+15 && tops+15 > e.Y+Top)
								{
									if (e.Y+Top < 100
										||e.X+Left > mygradebookmain.mainform.Width-100)
									{
										scroll=true;
									}
									if (mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].selected)
									{
										scroll=false;
									}
									if (scroll)
									{
										scrollpos = mygradebookmain.mainform.AutoScrollPosition;
										if (scrollpos.Y < 0)
										{
											scrollpos.Y=scrollpos.Y*-1;
										}
										if (scrollpos.X < 0)
										{
											scrollpos.X=scrollpos.X*-1;
										}
										int prev=0;
										// step is how far the pointer is above y 100; at y 70 it
										// is 30 and the form scrolls 60 pixels up.
										int step=e.Y+Top-100;
										step=step*-1;
										if (e.Y+Top < 100)
										{
											if (bscroll)
											{	
												prev=scrollpos.Y;
												scrollpos.Y-=step*2;
												mygradebookmain.mainform.AutoScrollPosition=scrollpos;
												// AutoScrollPosition.Y now reads negative, so adding
												// prev gives the distance scrolled back; going from
												// 300 to 240 adds 60 to my as the content moves
												// down.
												my += (mygradebookmain.mainform.AutoScrollPosition.Y+prev);
												bscroll=false;
												if (prev != mygradebookmain.mainform.AutoScrollPosition.Y)
												{
													mygradebookmain.mainform.Refresh();
												}
											}
										}
										step=(e.X+Left-(mygradebookmain.mainform.Width-100));
										if (step<0)
										{
											step=step*-1;
										}
										if (scrollpos.X<0)
										{
											scrollpos.X = scrollpos.X*-1;
										}
										if (scrollpos.Y < 0)
										{
											scrollpos.Y = scrollpos.Y*-1;
										}
										if (e.X+Left > mygradebookmain.mainform.Width-100)
										{
											if (bscroll)
											{
												prev=scrollpos.X;
												scrollpos.X+=step*4;
												mygradebookmain.mainform.AutoScrollPosition=scrollpos;
												// The same sign rule as for Y applies: going from 0
												// to 80 gives -80+0, so mx moves 80 to the left.
												mx += (mygradebookmain.mainform.AutoScrollPosition.X+prev);
												bscroll=false;
												if (prev != mygradebookmain.mainform.AutoScrollPosition.X)
												{
													mygradebookmain.mainform.Refresh();
												}
											}
										}
										scroll=false;
									}
									mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].tselect();

								}
								else
								{
									mygradebookmain.gbook.sections[gsec].subsections[gssec].txb_svalin[use].uselect();
								}
							}
						}
					}
				}
			}
		}
	}
}
