/*
 * A TextBox cell in a gradebook grid. A cell whose Left is under 40 holds a name in stuname; any
 * other cell holds a number in dval, which is checked against maxpoints. Text changes go through
 * on_ch into the backing fields and start a grid recalculation in gbook.calculate. Enter, space
 * and the arrow keys move focus through the main form and call settabdown or settabacc. Mouse
 * down, move and up work together as a drag that highlights every cell of every gbook section and
 * subsection lying between the press point (mx, my) and the pointer, and that scrolls the form
 * near its edges. dchanged and dunchange form a one-step undo, and serialization stores five
 * fields.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace ElreMex {
// Declare the datacell class. This class represents a single data cell.
// This is our enhanced version of a standard text-box
[Serializable()]
public class datacell : TextBox,ISerializable {
		/// <summary>
		/// Obtained from the main form in both constructors and released in Dispose, so one such
		/// object exists per live cell.
		/// </summary>
		public Graphics Grid;
		/// <summary>
		/// dchanged fills this and prevdval below; dunchange writes both back into stuname and
		/// dval.
		/// </summary>
		public string prevstuname; // previous stuname on undo
		public double prevdval; // same as above
		public double _Z, _T;

		// Declare the variables meant to be encapsulated
		public int		index = 0;
		/// <summary>
		/// If this holds -999, on_ch ignores edits to the cell, so the text can change while dval
		/// keeps -999.
		/// </summary>
		public double	dval = 0; // value of cell
		/// <summary>
		/// colorandtypecheck paints the text red when dval exceeds this value, e.g. dval 12 with
		/// maxpoints 10; a dval of exactly 10 stays black.
		/// </summary>
		public double	maxpoints = 0; // max value of cell
		public string	stuname = ""; // for labels
		/// <summary>
		/// tselect, on_foc and OnMouseDown set this, and uselect clears it; the drag code reads it
		/// to tell whether a cell under the pointer is newly reached.
		/// </summary>
		public bool		selected = false; // is it selected
		/// <summary>
		/// OnMouseDown sets this and OnMouseUp clears it; OnMouseMove does nothing while it is
		/// false.
		/// </summary>
		public bool		mdown = false; // mouse down event


		public Point	fp = new Point();
		public Point	lp = new Point();
		/// <summary>
		/// The press point in the parent's coordinates (Left + e.X, Top + e.Y). When a drag scrolls
		/// the form, it is shifted by the scrolled distance so it stays over the same cell.
		/// </summary>
		public int		mx = 0, my = 0;
		public bool		changed = false;
		/// <summary>
		/// Made positive before it is assigned to AutoScrollPosition, because that property reports
		/// negative offsets when read but takes positive ones when set.
		/// </summary>
		public Point	scrollpos = new Point();
		/// <summary>
		/// Raised for one pass when a drag nears a form edge, and lowered once the scroll step has
		/// run or when the cell reached is already selected.
		/// </summary>
		public bool		scroll = false;
		/// <summary>
		/// on_ch copies the text into stuname or dval only while this is true.
		/// </summary>
		public bool		load = true; // true on startup, then false
		public int		cparent = 0;
		public string	semail = "";
		/***************************/
		private MenuItem[] menuItems = new MenuItem[5];
		/***************************/
		public datacell(int pindex) {
			// Both constructors call into mygradebookmain.mainform, so the main form must exist
			// before any cell is built.
			index = pindex;
				// create cell, and setup events
				this.KeyPress += new KeyPressEventHandler( txb_on_keypress );
				this.KeyUp += new KeyEventHandler( txb_on_keyup );
				this.GotFocus += new System.EventHandler( on_foc );
				this.LostFocus += new System.EventHandler( off_foc );
				this.TextChanged += new System.EventHandler(this.on_ch);
				this.MouseDown += new MouseEventHandler(this.OnMouseDown);
				this.MouseUp += new MouseEventHandler(this.OnMouseUp);
				this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			/***************************************/
				this.Grid = mygradebookmain.mainform.CreateGraphics();
        			this.menuItems[0] = new MenuItem();
				this.menuItems[1] = new MenuItem();
				this.menuItems[2] = new MenuItem();
				this.menuItems[3] = new MenuItem();
				this.menuItems[4] = new MenuItem();

				this.menuItems[0].Text = "Copy";
				this.menuItems[0].Index = 0;


				this.menuItems[1].Text = "Paste";
				this.menuItems[1].Index = 1;

				this.menuItems[2].Text = "Undo";
				this.menuItems[2].Index = 2;

				// A "-" text makes this entry a separator, and it gets no click handler below.
				this.menuItems[3].Text = "-";
				this.menuItems[3].Index = 3;
				
				this.menuItems[4].Text = "Quick Chart";
				this.menuItems[4].Index = 4;
				
				// The Copy, Paste, Undo and Quick Chart entries send their clicks to handlers on
				// the main form, so those actions run there and not in the cell.
				this.ContextMenu = new ContextMenu(this.menuItems);
				this.ContextMenu.MenuItems[0].Click += new EventHandler(mygradebookmain.mainform.OnCopy);
				this.ContextMenu.MenuItems[1].Click += new EventHandler(mygradebookmain.mainform.OnPaste);
				this.ContextMenu.MenuItems[2].Click += new EventHandler(mygradebookmain.mainform.OnUndo);
				this.ContextMenu.MenuItems[4].Click += new EventHandler(mygradebookmain.mainform.OnPlot);
			/***************************************/
			this.BorderStyle = BorderStyle.FixedSingle;
			// With AcceptsTab false, Tab moves the focus instead of being typed into the cell.
			this.AcceptsTab = false;
		}
		/// <summary>
		/// Only these five fields are written; selection, drag and undo state are left out and
		/// start fresh after loading. stuname and semail must not be null here, since GetType is
		/// called on them.
		/// </summary>
		public virtual void GetObjectData(  SerializationInfo si, StreamingContext sc )
		{
			si.AddValue("stuname",stuname,stuname.GetType());
			si.AddValue("dval",dval,dval.GetType());
			si.AddValue("index",index,index.GetType());
			si.AddValue("maxpoints",maxpoints,maxpoints.GetType());
			si.AddValue("semail",semail,semail.GetType());
		}
		/// <summary>
		/// The names read here must match the ones GetObjectData writes, or GetValue throws. The
		/// fields are reset to "" and 0 first so that GetType on them gives string, double and int
		/// as the requested types. After this, load is true and nothing is selected.
		/// </summary>
		public datacell(SerializationInfo info, StreamingContext ctxt)
		{
			//Fill in anything we may have missed
			this.index = 0;
			this.dval = 0; // value of cell
			this.maxpoints = 0; // max value of cell
			this.stuname = ""; // for labels
			this.selected = false; // is it selected
			this.mdown = false; // mouse down event

			this.fp = new Point();
			this.lp = new Point();
			this.mx = 0; this.my = 0;
			this.changed = false;
			this.scrollpos = new Point();
			this.scroll = false;
			this.load = true; // true on startup, then false
			this.cparent = 0;
			this.semail = "";
			/***************************/
			this.menuItems = new MenuItem[5];
			/***************************/
			this.stuname = (string)info.GetValue("stuname",this.stuname.GetType());
			this.dval = (double)info.GetValue("dval",this.dval.GetType());
			this.index = (int)info.GetValue("index",this.index.GetType());
			this.maxpoints = (double)info.GetValue("maxpoints",this.maxpoints.GetType());
			this.semail = (string)info.GetValue("semail",this.semail.GetType());


				// create cell, and setup events
				this.KeyPress += new KeyPressEventHandler( txb_on_keypress );
				this.KeyUp += new KeyEventHandler( txb_on_keyup );
				this.GotFocus += new System.EventHandler( on_foc );
				this.LostFocus += new System.EventHandler( off_foc );
				this.TextChanged += new System.EventHandler(this.on_ch);
				this.MouseDown += new MouseEventHandler(this.OnMouseDown);
				this.MouseUp += new MouseEventHandler(this.OnMouseUp);
				this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			/***************************************/
				this.Grid = mygradebookmain.mainform.CreateGraphics();
        			this.menuItems[0] = new MenuItem();
				this.menuItems[1] = new MenuItem();
				this.menuItems[2] = new MenuItem();
				this.menuItems[3] = new MenuItem();
				this.menuItems[4] = new MenuItem();

				this.menuItems[0].Text = "Copy";
				this.menuItems[0].Index = 0;


				this.menuItems[1].Text = "Paste";
				this.menuItems[1].Index = 1;

				this.menuItems[2].Text = "Undo";
				this.menuItems[2].Index = 2;

				this.menuItems[3].Text = "-";
				this.menuItems[3].Index = 3;
				
				this.menuItems[4].Text = "Quick Chart";
				this.menuItems[4].Index = 4;
				
				this.ContextMenu = new ContextMenu(this.menuItems);
				this.ContextMenu.MenuItems[0].Click += new EventHandler(mygradebookmain.mainform.OnCopy);
				this.ContextMenu.MenuItems[1].Click += new EventHandler(mygradebookmain.mainform.OnPaste);
				this.ContextMenu.MenuItems[2].Click += new EventHandler(mygradebookmain.mainform.OnUndo);
				this.ContextMenu.MenuItems[4].Click += new EventHandler(mygradebookmain.mainform.OnPlot);
			/***************************************/
			this.BorderStyle = BorderStyle.FixedSingle;
			this.AcceptsTab = false;
		}
		// The Graphics made in the constructor is released with the cell.
		protected override void Dispose(bool disposing) {
			// When disposing is false, the Graphics object is not touched here.
			if(disposing)
				this.Grid.Dispose();
			base.Dispose(disposing);
		}
	// Declare the functions that will be in this class

	// changed function, called when changes are made. Sets the
	// "changed" flag and remembers the values for undo.
	
	public void dchanged() {
		this.changed = true;
		this.prevstuname = this.stuname;
		this.prevdval = this.dval;
	}
	
	/// <summary>
	/// Sets Modified and recolors the text. tselect and uselect leave a red color in place, so an
	/// over-maximum value stays visible while highlighted.
	/// </summary>
	public void colorandtypecheck() {
			this.Modified = true;
			if( this.dval > this.maxpoints) {
				this.ForeColor = Color.Red;
			}
			else {
				this.ForeColor = Color.Black;
			}
	}
	/// <summary>
	/// Rolls back to the values saved by the last dchanged. Setting Text fires on_ch, which parses
	/// the restored text again while load is true.
	/// </summary>
	public void dunchange() {
			this.changed = false;
			this.stuname = this.prevstuname;
			this.dval = this.prevdval;
			// A name cell shows stuname and a value cell shows dval, following the same 40-pixel
			// split that on_ch uses.
			if(this.Left < 40) { this.Text = this.stuname; }
			else { this.Text = this.dval.ToString(); }
			this.colorandtypecheck();
	}
	/// <summary>
	/// Dark blue background; white text unless the cell is already red for being over the maximum.
	/// </summary>
	public void tselect() {
		this.BackColor = Color.DarkBlue;
		if(this.ForeColor != Color.Red) 
			this.ForeColor = Color.White;
		this.selected = true;
	}
	public void uselect() {
		this.selected = false;
		this.BackColor = Color.White;
		if(this.ForeColor != Color.Red)
			this.ForeColor = Color.Black;
	}
	public double dvalue() {
		return this.dval;
	}

	/// <summary>
	/// Accepts only digits with at most one '.'. For example, "12.5" passes, "1.2.3" fails because
	/// decit reaches 2, and "-3" and "1e3" fail on their characters. An empty string passes.
	/// </summary>
	public bool isnum(string look) {
    		bool isnumber = true;
    		int m, decit = 0;
		
		for(m=0;m<look.Length;m++) {
        		if(look[m] != '0' && look[m] != '1' && look[m] != '2' && look[m] != '3'
           			&& look[m] != '4' && look[m] != '5' && look[m] != '6'
           				&& look[m] != '7' && look[m] != '8' && look[m] != '9' && look[m] != '.' ) {
			         isnumber = false;
		}

       		if( look[m] == '.') { decit = decit + 1; }
    		}
		if(decit > 1)
			isnumber = false;
		return isnumber;
	}

	/// <summary>
	/// A string of up to three characters passes. A longer one passes only if it contains a '.'.
	/// For example, "100" and "99.5" pass, but "1000" fails.
	/// </summary>
	public bool isvalid(string look) {
    		int m;
    		bool hasdot = false;
		if(look.Length > 3)
		{
			for(m=0;m<look.Length;m++)
				if(look[m] == '.') hasdot = true;
			return hasdot;
		}

		return true;
	}
	/// <summary>
	/// Removes the highlight from every cell by walking each student across each section and
	/// subsection, then marks this cell. Each subsection's txb_svalin must hold at least nstu
	/// cells.
	/// </summary>
	public void on_foc(Object sender,System.EventArgs e) {
		for(int s=0;s<mygradebookmain.gbook.nstu;s++) {
			for(int ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
				for(int nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
					mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[s].uselect();
				}
			}
		}
		
		// Only value cells get their text preselected, so typing replaces the old number.
		if(this.Left > 40) { 
				this.SelectAll();
		}
		this.selected = true;
	}
	/// <summary>
	/// When a value cell is left empty, it gets "0". That fires on_ch, which sets dval to 0 and
	/// recalculates.
	/// </summary>
	public void off_foc(Object sender,System.EventArgs e) 
	{
		if(this.Left > 40 && this.Text == "") {
			this.Text = "0";
		}
	}
	/// <summary>
	/// Returns true if text contains a '.' anywhere, e.g. "3.5" gives true and "35" gives false.
	/// </summary>
	public bool check_period(string text) {
		bool a = false;
		for(int i=0;i<text.Length;i++) {
			if(text[i] == '.') { a = true; }
		}
		return a;
	}
	/// <summary>
	/// Keeps stuname or dval in step with the text as it changes, and recalculates after a numeric
	/// change.
	/// </summary>
	public void on_ch(Object sender, System.EventArgs e) {
				// if we're loading we need this option
			if(this.load) {		
				// A name cell copies its text unchecked.
				if(this.Left < 40) { this.stuname = this.Text; }
				else
				{
							// if we have not withdrawn yet
							// check if the string is a number
					if(this.dval != -999) {
						// Valid text is parsed into dval. For example, "85" gives 85. "1000" fails
						// isvalid and ".5x" fails isnum, so both fall to the reset below. An empty
						// text passes only while the cell has focus.
						if(this.isnum(this.Text) && 
							this.Text != "." && this.Text != ".." && this.Text != "..." && this.Text != "...." &&
							this.Text != " " && (this.Text != "" || this.Focused) && this.isvalid(this.Text)){
							// A cell emptied while it has the focus stays empty for the new value;
							// off_foc stores "0" if it is left empty.
							if(this.Text.Length > 0) {
								// The checks above ensure Parse sees at most one '.' and at least
								// one digit, since ".", "..", "...", "...." are rejected and "" is
								// passed over. isnum allows only '.' as the decimal point.
								this.dval = double.Parse(this.Text, System.Globalization.CultureInfo.InvariantCulture);
								// The recalculation runs only when gbook.nocalc is false.
								if(!mygradebookmain.gbook.nocalc)
									mygradebookmain.gbook.calculate();
							}
						}
						else {
							// Setting Text to "0" fires on_ch again. That nested call parses "0"
							// and may run calculate a second time.
							this.Text = "0";
							this.dval = 0;
							if(!mygradebookmain.gbook.nocalc)
								mygradebookmain.gbook.calculate();
						}
					}
					}
			}
	}
	/// <summary>
	/// Handles Enter and space. Each first sets the direction from its own flag, keycontrols[1] for
	/// Enter or keycontrols[2] for space, and then sets it again from keycontrols[0] once focus has
	/// moved.
	/// </summary>
	public void txb_on_keypress(object sender,KeyPressEventArgs e){
			// if enter was pressed
		if(e.KeyChar == '\r') { 
					// Multiline and AcceptsReturn stay on only until the Enter branch below turns
					// them off in the same call.
					this.Multiline = true; 
					this.AcceptsReturn = true; 
					if(mygradebookmain.gbook.keycontrols[1])
						mygradebookmain.gbook.settabdown();
					else
						mygradebookmain.gbook.settabacc();
		}
				// for left/right movement using space
		if(e.KeyChar == ' ') {
					if(mygradebookmain.gbook.keycontrols[2])
						mygradebookmain.gbook.settabdown();		
					else
						mygradebookmain.gbook.settabacc();
		}
			// forward
		if(this.Left >= 40 &&  e.KeyChar == ' ') { 
				// In a value cell, marking the space as handled keeps it out of the text. A name
				// cell receives the space as typed text and does not move.
				e.Handled = true;
				mygradebookmain.gbook.calculate();
				// Moves forward in the form's control order, stopping at controls that are not tab
				// stops too, without entering nested controls and without wrapping at the end.
				mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,true,false,false,false); 
					if(mygradebookmain.gbook.keycontrols[0])
						mygradebookmain.gbook.settabdown();
					else
						mygradebookmain.gbook.settabacc();
		}
			// forward
		if(e.KeyChar == '\r') { 
			this.Multiline = false; 
			this.AcceptsReturn = false;
			// Enter moves focus forward in every cell, including name cells.
			mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,true,false,false,false); 
					if(mygradebookmain.gbook.keycontrols[0])
						mygradebookmain.gbook.settabdown();		
					else
						mygradebookmain.gbook.settabacc();
		}
	}
	/// <summary>
	/// In value cells, Up and Left move backward and Down and Right move forward through tab stops,
	/// wrapping at either end. Up and Down call settabdown first, and Left and Right call settabacc
	/// first.
	/// </summary>
	public void txb_on_keyup(object sender,KeyEventArgs e){
		if(this.Left >= 40)
		{
			if(e.KeyValue == (int)Keys.Up) {
						mygradebookmain.gbook.settabdown();
				mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,false,true,true,true);
			}
			if(e.KeyValue == (int)Keys.Down) {
						mygradebookmain.gbook.settabdown();
				mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,true,true,true,true);
			}
			if(e.KeyValue == (int)Keys.Left) {
						mygradebookmain.gbook.settabacc();
				mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,false,true,true,true);
			}
			if(e.KeyValue == (int)Keys.Right) {
						mygradebookmain.gbook.settabacc();
				mygradebookmain.mainform.SelectNextControl(mygradebookmain.mainform.ActiveControl,true,true,true,true);
			}
		}
			// After any key release in any cell, the direction is set again from keycontrols[0].
			if(mygradebookmain.gbook.keycontrols[0])
				mygradebookmain.gbook.settabdown();		
			else
				mygradebookmain.gbook.settabacc();
	}
	public void OnMouseDown(Object sender,System.Windows.Forms.MouseEventArgs e) {
					// A right press marks only this cell and returns early, so the other cells
					// keep their highlight while the context menu opens.
					this.selected = true;
								/**************************************************/
			if(e.Button == MouseButtons.Right)
				return;
			/***************************************/
					for(int s=0;s<mygradebookmain.gbook.nstu;s++) {
						for(int ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
							for(int nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
								mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[s].uselect();
							}
						}
					}
				
				if(this.Left > 40) { 
						this.SelectAll();
				}
				this.selected = true;
				
			// Records the drag start. For example, a cell at Left 200 and Top 80 pressed at (5, 6)
			// gives mx 205 and my 86.
			this.scrollpos = mygradebookmain.mainform.AutoScrollPosition;
			this.mdown = true;
				this.mx = this.Left + e.X; this.my = this.Top + e.Y;
	}
	/// <summary>
	/// Ends the drag, so later moves do nothing until the next press.
	/// </summary>
	public void OnMouseUp(Object sender,System.Windows.Forms.MouseEventArgs e) {
				this.mdown = false;
			this.scrollpos = mygradebookmain.mainform.AutoScrollPosition;
			this.scroll = false;
	}
	/// <summary>
	/// Picks one of four branches by where the pointer lies against the press point: down-right,
	/// down-left, up-left or up-right. A pointer exactly on the press row or column matches none of
	/// them. In the chosen branch, each cell is either highlighted or cleared.
	/// </summary>
	public void OnMouseMove(Object sender,System.Windows.Forms.MouseEventArgs e) {
			// bscroll allows at most one scroll step per move event, even though many cells match.
			bool bscroll = false;
		if(this.mdown) {
			int i,ns=0,nss;	
			
			int left,right,up,down,step,prev;
			
			// In the down-right branch, a cell is highlighted when it spans the region between the
			// press point and the pointer. For example, with mx 205, my 86 and the pointer at
			// (400, 200), a cell at Left 300, Right 360, Top 150 is highlighted.
			if(e.X+this.Left > this.mx && e.Y+this.Top > this.my) {
			bscroll = true;
				for(i=0;i<mygradebookmain.gbook.nstu;i++) {
					for(ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
						for(nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
							left = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Left;
							up = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Top;
							right = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Right;
			
			
							if(right > this.mx && left < this.Left +e.X &&
							 up+15 > this.my && up < this.Top + e.Y)
							{
		// Scrolling is armed when the pointer comes within 100 pixels of the form's bottom or
		// right edge.
		if(this.Top+e.Y > mygradebookmain.mainform.Height-100 || this.Left+e.X > mygradebookmain.mainform.Width-100 )
			this.scroll = true;
					// A cell that is already highlighted disarms the scroll, so only a newly
					// reached cell can scroll the form.
					if(mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].selected)
							this.scroll = false; // do not want ie 1000 uses of this
				if(this.scroll) {
					// How far the pointer is past the bottom threshold. For example, with a form
					// Height of 600 and the pointer at y 540, the step is 40 and the scroll moves
					// by 160.
					step = e.Y + this.Top - (mygradebookmain.mainform.Height-100);
					this.scrollpos = mygradebookmain.mainform.AutoScrollPosition; // get it
					if(this.scrollpos.Y < 0) 
						this.scrollpos.Y = this.scrollpos.Y * -1;
					if(this.scrollpos.X < 0)
						this.scrollpos.X = this.scrollpos.X * -1;
					prev=0;
					if(e.Y + this.Top > mygradebookmain.mainform.Height-100) {
						if(bscroll) {
							prev = this.scrollpos.Y;
							this.scrollpos.Y += step*4;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							// The new AutoScrollPosition.Y is the negated new offset, so this
							// subtracts the distance actually scrolled after clamping, keeping my
							// over the same cell as the controls shift up.
							this.my -= mygradebookmain.mainform.AutoScrollPosition.Y * -1 - prev;
							bscroll = false;
						}
					}
					
		
					step = e.X + this.Left - (mygradebookmain.mainform.Width-100);		
					// Because a vertical scroll clears bscroll, a horizontal scroll happens in
					// this event only if no vertical one did.
					if(e.X + this.Left > mygradebookmain.mainform.Width-100) {
						if(bscroll) {
							prev = this.scrollpos.X;
							this.scrollpos.X += step*4;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							this.mx -= mygradebookmain.mainform.AutoScrollPosition.X * -1 - prev;
							bscroll = false;
						}
					}
					this.scroll = false;
				}
								mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].tselect();
							}
							else {
	 							mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].uselect();
							}
						}
					}
				}
				return;
			}
			
			if(e.X+this.Left < this.mx && e.Y+this.Top > this.my) {
			bscroll = true;
				for(i=0;i<mygradebookmain.gbook.nstu;i++) {
					for(ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
						for(nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
							left = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Left;
							up = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Top;
							right = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Right;
			
			
							// In the down-left branch, a cell qualifies when its left edge lies
							// left of the press point and ends within 25 pixels of the pointer's
							// x.
							if(this.mx > left && left+25 > e.X+this.Left &&
							 up+15 > this.my && up < e.Y+this.Top)
							{
		// Scrolling is armed near the bottom edge, or when the pointer is within 50 pixels of the
		// form's left side.
		if(this.Top+e.Y > mygradebookmain.mainform.Height-100 || this.Left+e.X < 50 )
			this.scroll = true;
					if(mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].selected)
						this.scroll = false; // do not want ie 1000 uses of this
				if(this.scroll) {
					this.scrollpos = mygradebookmain.mainform.AutoScrollPosition; // get it
					if(this.scrollpos.Y < 0) 
						this.scrollpos.Y = this.scrollpos.Y * -1;
					if(this.scrollpos.X < 0)
						this.scrollpos.X = this.scrollpos.X * -1;
			
					prev=0;
					step = e.Y + this.Top - (mygradebookmain.mainform.Height-100);
					if(e.Y + this.Top > mygradebookmain.mainform.Height-100) {
						if(bscroll) {
							prev = this.scrollpos.Y;
							this.scrollpos.Y += step*4;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							this.my -= mygradebookmain.mainform.AutoScrollPosition.Y * -1 - prev;
							bscroll = false;
						}
					}
					
		
					step = e.X + this.Left - (mygradebookmain.mainform.Left - 100);
					if(step < 0) step = step * -1;
					if(scrollpos.X < 0)
						scrollpos.X = scrollpos.X * -1;
					if(scrollpos.Y < 0) 
						scrollpos.Y = scrollpos.Y * -1;
					if(e.X + this.Left < 50) {
						if(bscroll){
							prev = this.scrollpos.X;
							this.scrollpos.X -= 50;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							// Scrolling left makes the difference negative. For example, going
							// from 200 to 150 gives -50, which raises mx by 50 as the controls
							// move right.
							this.mx -= mygradebookmain.mainform.AutoScrollPosition.X * -1 - prev;
							bscroll = false;
						}
					}
					this.scroll = false;
				}
								mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].tselect();
							}
							else {
	 							mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].uselect();
							}
						}
					}
				}
				return;
			}
			
			if(e.Y+this.Top < this.my && e.X + this.Left < this.mx) {
			bscroll = true;
				for(i=0;i<mygradebookmain.gbook.nstu;i++) {
					for(ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
						for(nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
							left = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Left;
							up = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Top;
							right = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Right;
							down = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Bottom;	
			
			
							// In the up-left branch, a cell qualifies when its top lies below the
							// pointer and its bottom lies above my + 15.
							if(this.mx > left && left+25 > e.X+this.Left &&
							 down < this.my+15 && up > e.Y+this.Top)
							{
		// Scrolling is armed when the pointer is within 50 pixels of the top or the left side.
		if(e.Y+this.Top < 50 || this.Left+e.X < 50 )
			this.scroll = true;
					if(mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].selected)
							this.scroll = false; // do not want ie 1000 uses of this
				if(this.scroll) {
					this.scrollpos = mygradebookmain.mainform.AutoScrollPosition; // get it
					if(this.scrollpos.Y < 0) 
						this.scrollpos.Y = this.scrollpos.Y * -1;
					if(scrollpos.X < 0)
						this.scrollpos.X = this.scrollpos.X * -1;
					
					prev = 0;
					// step is how far the pointer is inside the 50 px zone at the top of the form.
					step = e.Y+this.Top - 50;
					step = step * -1;
					if(e.Y+this.Top < 50) {
						if(bscroll) {
							prev = this.scrollpos.Y;
							// For example, a pointer at y 20 gives a step of 30 and scrolls up by
							// 60.
							this.scrollpos.Y -= step*2;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							// AutoScrollPosition.Y is now -(prev - 60), so this adds 60 to my,
							// following the controls as they move down.
							this.my += mygradebookmain.mainform.AutoScrollPosition.Y + prev;
							bscroll = false;
						}
					}
					
		
					step = e.X+this.Left - (mygradebookmain.mainform.Left-100);
					if(step < 0) step = step * -1;
					if(scrollpos.X < 0)
						scrollpos.X = scrollpos.X * -1;
					if(scrollpos.Y < 0) 
						scrollpos.Y = scrollpos.Y * -1;
					if(e.X + this.Left < 50) {
						if(bscroll){
							prev = this.scrollpos.X;
							this.scrollpos.X -= 50;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							this.mx += mygradebookmain.mainform.AutoScrollPosition.X + prev;
							bscroll = false;
						}
					}
					this.scroll = false;
				}
								mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].tselect();
							}
							else {
	 							mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].uselect();
							}
						}
					}
				}
				return;
			}
				
			// In the up-right branch, the zones are 100 pixels at the top and at the right edge.
			// Upward scrolls use twice the depth into the zone, and rightward scrolls use four
			// times the distance past it.
			if(e.Y+this.Top < this.my && e.X + this.Left > this.mx) {
			bscroll = true;
				for(i=0;i<mygradebookmain.gbook.nstu;i++) {
					for(ns=0;ns<mygradebookmain.gbook.nsections;ns++) {
						for(nss=0;nss<mygradebookmain.gbook.sections[ns].nsubsec;nss++) {
							left = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Left;
							up = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Top;
							right = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Right;
							down = mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].Bottom;	
			
			
							if(this.mx - 25 < left && left < e.X+this.Left &&
							 down < this.my+15 && up+15 > e.Y+this.Top)
							{
						
		if(e.Y+this.Top < 100 || e.X + this.Left > mygradebookmain.mainform.Width-100 )
			this.scroll = true;
					if(mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].selected)
							this.scroll = false; // do not want ie 1000 uses of this
				if(this.scroll) {
					this.scrollpos = mygradebookmain.mainform.AutoScrollPosition; // get it
					if(this.scrollpos.Y < 0) 
						this.scrollpos.Y = this.scrollpos.Y * -1;
					if(this.scrollpos.X < 0)
						this.scrollpos.X = this.scrollpos.X * -1;
					
					prev=0;
					step = e.Y+Top - 100;
					step = step * -1;
					if(e.Y+this.Top < 100) {
						if(bscroll) {
							prev = this.scrollpos.Y;
							this.scrollpos.Y -= step*2;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							this.my += mygradebookmain.mainform.AutoScrollPosition.Y + prev;
							bscroll = false;
						}
					}
					
		
					step = e.X + this.Left - (mygradebookmain.mainform.Width-100);
					if(step < 0) step = step * -1;
					if(scrollpos.X < 0)
						scrollpos.X = scrollpos.X * -1;
					if(scrollpos.Y < 0) 
						scrollpos.Y = scrollpos.Y * -1;
					if(e.X + this.Left > mygradebookmain.mainform.Width-100) {
						if(bscroll){
							prev = this.scrollpos.X;
							this.scrollpos.X += step*4;
							mygradebookmain.mainform.AutoScrollPosition = this.scrollpos;
							// After a rightward scroll by d, AutoScrollPosition.X is -(prev + d),
							// so this lowers mx by d.
							this.mx += mygradebookmain.mainform.AutoScrollPosition.X + prev;
							bscroll = false;
						this.scroll = false;
						}
					}
				}
								mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].tselect();
							}
							else {
	 							mygradebookmain.gbook.sections[ns].subsections[nss].txb_svalin[i].uselect();
							}
						}
					}
				}
			}
		}
	}
}
}
