/*
 * Edits one slot of the percent-to-letter table: index picks the slot in gbook.charset, and the
 * text, forced to upper case, is the letter stored there. Each text change is checked by isvalid;
 * accepted text goes through tupdate, which reruns calculate, while rejected text clears the cell
 * and stores the empty string. Key and mouse handling match gpacell, and tselect and uselect
 * toggle a visible selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;



namespace ElreMex
{
[Serializable]
	public class lettcell:TextBox,ISerializable
	{
	

	public int index=0; 
	public 	double dval=0; 
	public 	double maxpoints=0; 
	public 	bool selected=false;
	public 	bool changed=false;
	public 	Panel parent=new Panel();
		
	public lettcell(int pindex, Panel Par) : base()
	{
	index=pindex;
	parent=Par;
	KeyPress += new KeyPressEventHandler(txb_on_keypress);
	KeyUp += new KeyEventHandler(txb_on_keyup);
	GotFocus += new EventHandler(on_foc);
	LostFocus += new EventHandler(off_foc);	
	TextChanged += new EventHandler(on_ch);	
	MouseDown+=new MouseEventHandler(OnMouseDown);
	MouseUp+=new MouseEventHandler(OnMouseUp);
	MouseMove +=new MouseEventHandler(OnMouseMove);
	BorderStyle=BorderStyle.None;
	AcceptsTab=false;

	CharacterCasing=CharacterCasing.Upper;	
	}

	public virtual void GetObjectData(SerializationInfo si,StreamingContext sc)
	{
		
 
		si.AddValue("dval",dval);
		si.AddValue("index",index);
		si.AddValue("maxpoints",maxpoints);

	}

	/// <summary>
	/// Deserialization builds the cell here, so handlers, styling and upper-casing are set again;
	/// parent stays the empty Panel from its field default.
	/// </summary>
	public lettcell(SerializationInfo info, StreamingContext ctxt) 
	{
        dval = (double)info.GetValue("dval",dval.GetType());
        index = (int)info.GetValue("index",index.GetType());
        maxpoints = (double)info.GetValue("maxpoints",maxpoints.GetType());
        
		KeyPress += new KeyPressEventHandler(txb_on_keypress);
		KeyUp += new KeyEventHandler(txb_on_keyup);
		GotFocus += new EventHandler(on_foc);
		LostFocus += new EventHandler(off_foc);	
		TextChanged += new EventHandler(on_ch);
		MouseDown+=new MouseEventHandler(OnMouseDown);
	    MouseUp+=new MouseEventHandler(OnMouseUp);
    	MouseMove +=new MouseEventHandler(OnMouseMove);
		
		BorderStyle=BorderStyle.None;
		AcceptsTab=false;

		CharacterCasing=CharacterCasing.Upper;
	}	


	/// <summary>
	/// Writes Text, not dval, so the table holds exactly what the cell shows.
	/// </summary>
	public void tupdate()
	{
		mygradebookmain.gbook.charset[index]=Text;
		ForeColor=Color.Black;
		mygradebookmain.gbook.calculate();

	}

	/// <summary>
	/// Empty cells turn dark blue; without focus, HideSelection is cleared so the selection stays
	/// visible.
	/// </summary>
	public void tselect()
	{
		if(Text=="")
		{
			BackColor = Color.DarkBlue;
		}
		
		if(ContainsFocus)
		{
			SelectAll();
			selected=true;
			return;
		}
		SelectAll();
		HideSelection=false;
		selected=true;
	}

	public void uselect()
	{
		selected=false;
		HideSelection=true;
		BackColor=Color.White;
	}

	public double dvalue()
	{
		return dval;
	}
	


/// <summary>
/// Rejects more than two characters, then accepts if any character is A, B, C, D, F, '-' or '+'.
/// "B+" passes, "Bx" passes because of the B, and "" and "x" fail.
/// </summary>
public bool isvalid(string look)
{
	bool rst=false;
	look=look.ToUpper();
	 if(look.Length>2)
	    {
        return rst;            
        }
        
for(int i=0;i<look.Length;i++)
{

                     
       
     if(
     look[i]=='A'||
     look[i]=='B'||
     look[i]=='C'||
     look[i]=='D'||
     look[i]=='F'||
     look[i]=='-'||
     look[i]=='+'
    )
    {
      rst=true;      
    }
      
     
}


return rst;

}




	public void on_foc(Object sender,EventArgs e)
	{
		SelectAll();
		selected=true;
	}	
	


	/// <summary>
	/// Leaving an empty cell fills in F.
	/// </summary>
	public void off_foc(Object sender,EventArgs e)
	{
		if(Text=="")
		{
		Text="F";
		}
	}	
	

	
	public void on_ch(Object sender, EventArgs e)
	{
		
		

	
		
		 if(isvalid(Text))
		{
		
		if(Text.Length>0)
		{
 
		    if(Text.Length>3)
		    {
           Text=Text.Remove(3,Text.Length-3);
            
            }
            
			tupdate();
		}
		}else
		{
		    // Rejected text, including an empty box, clears the cell and stores the empty string
		    // in charset.
		    Text="";
		    tupdate();
        
		}
	
		



	}

	

	public void txb_on_keypress(Object sender,KeyPressEventArgs e)
    {

	// Enter briefly makes the box multiline; the block below resets it, commits and moves to the
	// next control.
	if(e.KeyChar=='\r')
	{
	Multiline=true;
	AcceptsReturn=true;
	}



	// Space commits and advances, but only for cells placed at least 40 pixels from the panel's
	// left edge; it is not typed into the cell.
	if(Left>=40 && e.KeyChar==' ')
	{
	e.Handled=true;
	tupdate();
	parent.SelectNextControl(this,true,false,false,false);
	}
   if (e.KeyChar == '\r') {
      Multiline = false;
      AcceptsReturn = false;
      tupdate();
      parent.SelectNextControl(this, true, false, false, false);
   }

	}	

	public void txb_on_keyup(Object sender,KeyEventArgs e)
    {
	

	
	Keys ch=e.KeyCode;



	// Up and Left step backward, Down and Right forward, wrapping at the ends.
	if(ch==Keys.Up)
	{
	parent.SelectNextControl(this,false,true,true,true);
	}
	if(ch==Keys.Down)
	{
	parent.SelectNextControl(this,true,true,true,true);
	}
	if(ch==Keys.Left)
	{
	parent.SelectNextControl(this,false,true,true,true);
	}
	if(ch==Keys.Right)
	{
	parent.SelectNextControl(this,true,true,true,true);
	}

	}

	public void OnMouseDown(Object sender,MouseEventArgs e)
	{
		SelectAll();
		selected=true;
	}
	public void OnMouseUp(Object sender,MouseEventArgs e)
	{
	}


  	public void OnMouseMove(Object sender,MouseEventArgs e)
  	{

  	}	



  }	  


}
