/*
 * Edits one slot of the grade book's percent-to-GPA table: index picks the slot in gbook.gpaset,
 * and the text is the GPA stored there. Each text change is checked by isnum and isvalid, cut to
 * three characters, parsed and kept within 0 to 4. tupdate then writes dval into the table and
 * reruns calculate. Enter and Space commit and move focus within parent, and arrow keys step
 * backward or forward.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace ElreMex {
	[Serializable]
	public class gpacell:TextBox,ISerializable
	{

	/// <summary>
	/// Slot in gbook.gpaset this cell edits; calculate reads slot i for a whole-number score of
	/// i+1.
	/// </summary>
	public int index=0; 
	public double dval=0; 
	public double maxpoints=0; 
	public bool selected=false;
	public bool changed=false;
	public Panel parent=new Panel();

	public gpacell(int pindex, Panel Par) : base()
	{

	index=pindex;
	parent=Par;
	
	KeyPress += new KeyPressEventHandler(txb_on_keypress);
	KeyUp += new KeyEventHandler(txb_on_keyup);
	LostFocus += new EventHandler(off_foc);	
	TextChanged += new EventHandler(on_ch);	
	MouseDown+=new MouseEventHandler(OnMouseDown);
	MouseUp+=new MouseEventHandler(OnMouseUp);
	MouseMove +=new MouseEventHandler(OnMouseMove);
	
	BorderStyle=BorderStyle.None;
	AcceptsTab=false;
	}
	

	public virtual void GetObjectData(SerializationInfo si,StreamingContext sc)
	{
		
 
		si.AddValue("dval",dval);
		si.AddValue("index",index);
		si.AddValue("maxpoints",maxpoints);
		
        
        

	}

	/// <summary>
	/// Deserialization builds the cell here, so the handlers and styling are attached again; parent
	/// keeps its field default, a new empty Panel.
	/// </summary>
	public gpacell(SerializationInfo info, StreamingContext ctxt) 
	{

        dval = (double)info.GetValue("dval",dval.GetType());
        index = (int)info.GetValue("index",index.GetType());
        maxpoints = (double)info.GetValue("maxpoints",maxpoints.GetType());
        
        

		KeyPress += new KeyPressEventHandler(txb_on_keypress);
		KeyUp += new KeyEventHandler(txb_on_keyup);
		LostFocus += new EventHandler(off_foc);	
		TextChanged += new EventHandler(on_ch);
		MouseDown+=new MouseEventHandler(OnMouseDown);
	    MouseUp+=new MouseEventHandler(OnMouseUp);
    	MouseMove +=new MouseEventHandler(OnMouseMove);

		BorderStyle=BorderStyle.None;
		AcceptsTab=false;




	}	


	/// <summary>
	/// The table is written before calculate runs, so the recalculation sees the new value.
	/// </summary>
	public void tupdate()
	{
		mygradebookmain.gbook.setsgpa(index,dval);
		ForeColor=Color.Black;
		mygradebookmain.gbook.calculate();

	}

	/// <summary>
	/// True when every character is a digit or '.', with at most one dot; an empty string passes.
	/// For "3.5" it is true, for "3.5.1" false.
	/// </summary>
	public bool isnum(string look)
	{
	
	bool bret=true;
    int dotc=0;
	for(int i=0;i<look.Length;i++)
	{
		if(	look[i]!='0' &&
			look[i]!='1' &&
			look[i]!='2' &&
			look[i]!='3' &&
			look[i]!='4' &&
			look[i]!='5' &&
			look[i]!='6' &&
			look[i]!='7' &&
			look[i]!='8' &&
			look[i]!='9' &&
			look[i]!='.' 
		   )
		   {
		   bret=false; 
		   }
		   
		  if(look[i]=='.') 
		  {
          dotc = dotc+1;
          }
		   
		
	}
    if(dotc>1)bret=false;
	return bret;
	}

	/// <summary>
	/// Strings of up to three characters always pass; longer ones pass only with a dot, so "3.75"
	/// passes and is later cut to "3.7", while "1234" fails.
	/// </summary>
	public bool isvalid(string look)
	{

    bool bpoint = false;
    
	
	if(look.Length>3)
	{
	       for(int i=0;i<look.Length;i++)
	       {
	            if(look[i]=='.')
	            {
	            bpoint=true;
                }
            
            }
         return  bpoint;
	}


    return true;
   

	}

	
	
	protected override void OnGotFocus(EventArgs e)

	{
		SelectAll();
		selected=true;
	}	
	


	public void off_foc(Object sender,EventArgs e)
	{
		if(Text=="")
		{
		Text="0";
		}
	}	
	

	
	public void on_ch(Object sender, EventArgs e)
	{
	// A dval of -999 turns this handler off, so text written into a cell marked that way is not
	// parsed.
	if(dval != -999)
	{	
		
	if(isnum(Text)
	  && Text != ".."
	  && Text != "..."
	  && Text != "...."
	  && Text != "."
	  && Text != " "
	  && isvalid(Text)
	)
		{
		
		// Empty text passes both checks but is left alone; off_foc fills in "0" when focus leaves.
		if(Text.Length>0)
		{
		
		
		if(Text.Length>3)
		{
		// Assigning Text raises TextChanged again, so the shortened text is handled by a nested
		// call before this one parses it.
		Text=Text.Remove(3,Text.Length-3);
		
		}

		// isnum allows only '.' as the decimal point.
		dval = double.Parse(Text, System.Globalization.CultureInfo.InvariantCulture);
		
		// Out-of-range values become 0, and the reset text re-enters this handler as "0.0".
		if(dval<0 || dval>4)
		{
		dval=0;
		Text="0.0";
		}
		tupdate();
		
		}
		}else
		{
		Text="0.0";
		dval=0;
		tupdate();
		}
		
	    }	
	

	}

	

	public void txb_on_keypress(Object sender,KeyPressEventArgs e)
    {

	// Enter briefly makes the box multiline so the key is accepted; the block below switches it
	// back, commits and moves on.
	if(e.KeyChar=='\r')
	{
	Multiline=true;
	AcceptsReturn=true;
	}

	// Space commits and advances only for cells placed at least 40 pixels from the left edge;
	// it is not typed into the cell.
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



	// Up and Left step backward, Down and Right forward, through nested tab stops, wrapping at the
	// ends.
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
	}
	public void OnMouseUp(Object sender,MouseEventArgs e)
	{
	}


  	public void OnMouseMove(Object sender,MouseEventArgs e)
  	{

  	}	



  }  
}
