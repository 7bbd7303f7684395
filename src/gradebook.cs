/*
 * Holds the whole grade book and computes its totals. sections[0] holds student names, sections 1
 * to nsections-2 hold graded columns, and the last section is the totals block. Its five
 * subsections receive the weighted percent, a GPA from gpaset, a letter from charset, a weighted
 * average of T-scores, and the T-score of the percent. setgpa and setchar fill the two 100-slot
 * tables from gpaletbounds, and calculate, reached from the cells' tupdate, reads every cell's
 * dval and writes the totals back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ElreMex {
[Serializable]
public class gradebook:ISerializable
	{
	
	    public int row;

		/// <summary>
		/// Room for 60 sections; only the first nsections are used, and the last used one is the
		/// totals block.
		/// </summary>
		public section[] sections = new section[60];
		
		public  int nsections=0;
		public  int nstu=0;
		/// <summary>
		/// GPA for each whole percent 1 to 100, stored at index percent-1; charset is the matching
		/// letter table.
		/// </summary>
		public double[] gpaset=new double[100];
		/// <summary>
		/// Entries 0 and 1 are the percents at or above which GPA is 4.0 and at or below which it
		/// is 0; entries 2 and 3 do the same for A+ and F.
		/// </summary>
		public int[] gpaletbounds=new int[4]{0,0,0,0};
		/// <summary>
		/// Entries 0 to 2 choose the total feeding the GPA lookup (percent, averaged T, T of
		/// percent), entries 3 to 5 the letter lookup; the first true entry in each group wins.
		/// </summary>
		public bool [] gpaletcalc = new bool[6]{true,false,false,true,false,false};
        public string[] charset = new string[100];
        public string ezgversion="gbkv1.0";
        public string[] cgradeset= new string[13]{"A+","A","A-","B+","B","B-","C+","C","C-","D+","D","D-","F"};
        public numlbl[] lbl_num = new numlbl[300];
        public bool[] keycontrols=new bool[3];
        /// <summary>
        /// Set during calculate's per-student pass so a nested call from a cell update skips that
        /// pass.
        /// </summary>
        public bool nocalc=false;
		public gradebook(bool isdefault)
		{
			nsections=0;
			nstu=0;

			
		if(isdefault)
		{
		    nstu=3;
			sections[0]=new section("Students",0,0);
			sections[0].addsubfunc("Name",0,0,false);
			nsections++;

		// The fixed seed gives the same demo layout every run; each loop test calls Next again, so
		// the counts are not a single draw.
		Random rnd = new Random(5);
		for(int i=1;i<rnd.Next()%15;i++)
			{
			    sections[i]=new section(i.ToString(),i,0);		
			    for(int j=0;j<rnd.Next()%15;j++)
				{	
				    // nsections equals i here, so this fills the section just created.
				    sections[nsections].addsubfunc("t"+j.ToString(),0,j,false);
				}
				nsections++;
				

			}
		
		
		  
		    // calculate relies on this block coming last, with subsections 0 to 4 as percent, GPA,
		    // letter, averaged T and T.
		    sections[nsections]=new section("Totals",nsections,0);	
		    sections[nsections].addsubfunc("%",0,0,true);
			sections[nsections].addsubfunc((nsections).ToString(),0,1,true);
			sections[nsections].addsubfunc("let",0,2,true);
			sections[nsections].addsubfunc("avT",0,3,true);
			sections[nsections].addsubfunc("T",0,4,true);
			nsections++;	  
		  keycontrols[0]=false;
          keycontrols[1]=true;
          keycontrols[2]=true;
		  
		  
		}
	       for(int i=0;i<100;i++)
            {
            gpaset[i]=0;
	        charset[i]="F";
            }	 
	        
	        for(int i=0;i<4;i++)
	        {
	        gpaletbounds[i]=0;
	        }
	        
	        for(int i=0;i<6;i++)
	        {
	        gpaletcalc[i]=false;
          	        }	        
	        
	        // Defaults: GPA and letter both top out at 96, GPA is 0 at 54 or less, F at 59 or
	        // less, and both lookups start from the percent total.
	        gpaletbounds[0]=96;
	        gpaletbounds[1]=54;
	        gpaletbounds[2]=96;
	        gpaletbounds[3]=59;

	        gpaletcalc[0]=true;
	        gpaletcalc[1]=false;
	        gpaletcalc[2]=false;
	        gpaletcalc[3]=true;
	        gpaletcalc[4]=false;
	        gpaletcalc[5]=false;

	        cgradeset[0]="A+";
	        cgradeset[1]="A";
	        cgradeset[2]="A-";
	        cgradeset[3]="B+";
	        cgradeset[4]="B";
	        cgradeset[5]="B-";
	        cgradeset[6]="C+";
	        cgradeset[7]="C";
	        cgradeset[8]="C-";
	        cgradeset[9]="D+";
	        cgradeset[10]="D";
	        cgradeset[11]="D-";
	        cgradeset[12]="F";
        // Row labels are only built when there are students; ldisty is bumped before use, so the
        // first label sits at 126, beside the first row of cells.
        int ldistx = 0;
        int ldisty = 106;
        if(nstu!=0){
        for(int i=0;i<300;i++)
                    {
			            lbl_num[i]= new numlbl(i);
			
			            lbl_num[i].Width=25;
                        lbl_num[i].Height=12;
                        
                        
          
                       
                        lbl_num[i].Text=(i+1).ToString()+".";
                        lbl_num[i].Location= new Point(ldistx,ldisty=ldisty+20);
                    }         
                    }

		}

		

	public virtual void GetObjectData(SerializationInfo si,StreamingContext sc)
	{
	
		
		// Sections are taken from the shared mygradebookmain.gbook instance rather than from this
		// object.
		si.AddValue("sec",mygradebookmain.gbook.sections);
		si.AddValue("nsec",nsections);
		si.AddValue("nstu",nstu);
		
		
		si.AddValue("row",row);
		si.AddValue("gpaset",gpaset);
		si.AddValue("gpaletbounds",gpaletbounds);
		si.AddValue("gpaletcalc",gpaletcalc);
		si.AddValue("charset",charset);
		si.AddValue("ezgversion",ezgversion);
		
		si.AddValue("keycontrols",keycontrols);
		
		
	}
	
		/// <summary>
		/// Restores counts, tables and key settings; cgradeset and the row labels are rebuilt
		/// rather than read.
		/// </summary>
		public gradebook(SerializationInfo info, StreamingContext ctxt) 
		{
		
			nsections=(int)info.GetValue("nsec",nsections.GetType());
			nstu=(int)info.GetValue("nstu",nstu.GetType());			
			row=(int)info.GetValue("row",row.GetType());
			gpaset = (double[])info.GetValue("gpaset",gpaset.GetType());
			gpaletbounds = (int[])info.GetValue("gpaletbounds",gpaletbounds.GetType());
			gpaletcalc = (bool[])info.GetValue("gpaletcalc",gpaletcalc.GetType());
			charset = (string[])info.GetValue("charset",charset.GetType());
			ezgversion = (string)info.GetValue("ezgversion",ezgversion.GetType());
			keycontrols = (bool[])info.GetValue("keycontrols",keycontrols.GetType());
	        cgradeset[0]="A+";
	        cgradeset[1]="A";
	        cgradeset[2]="A-";
	        cgradeset[3]="B+";
	        cgradeset[4]="B";
	        cgradeset[5]="B-";
	        cgradeset[6]="C+";
	        cgradeset[7]="C";
	        cgradeset[8]="C-";
	        cgradeset[9]="D+";
	        cgradeset[10]="D";
	        cgradeset[11]="D-";
	        cgradeset[12]="F";


	        int ldistx = 0;
            int ldisty = 106;
            if(nstu!=0){
            for(int i=0;i<300;i++)
                        {
			               lbl_num[i]= new numlbl(i);
			
			               lbl_num[i].Width=25;
                           lbl_num[i].Height=12;
                        
                        
          
                       

                           lbl_num[i].Text=(i+1).ToString()+".";
                           lbl_num[i].Location= new Point(ldistx,ldisty=ldisty+20);
                       }  
            }

		}



		/// <summary>
		/// Fills gpaset linearly between the bounds, each value cut to three characters. With
		/// bounds 96 and 54, grange is 42: index 53 and below give 0, index 95 and up give 4.0,
		/// index 74 (75%) gives 21*4/42 = 2.0, and index 59 gives 0.571..., cut to 0.5.
		/// </summary>
		public void setgpa()
		{
		    double grange=0;
		    
		    grange=gpaletbounds[0]-gpaletbounds[1];
		    
		    double sevalue=0;
		    
		   for(int i=0;i<100;i++)
		   {
            
	        if(i<=gpaletbounds[1]-1)
	        {
	        gpaset[i]=0;
	        }else if(i>=gpaletbounds[0]-1)
	        {
	        gpaset[i]=4.0;
	        }else
	        if(i<gpaletbounds[0]-1)
	        {
	        sevalue=(i-(gpaletbounds[1]-1))*4.0/grange;
	        
            string sth=sevalue.ToString();
           	if(sth.Length>3)sth=sth.Remove(3,sth.Length-3);		                
	        gpaset[i]=double.Parse(sth);
	        }
	       }
		     
		}
		public void setsgpa(int i,double vv)
		{

		gpaset[i]=vv;
		
		}
		
		
		
		/// <summary>
		/// With bounds 96 and 59, index 58 and below get F and index 95 and up get A+. Between them
		/// grange is 37, so index 74 gives 16*11/37 = 4.75, truncated to 4, which selects
		/// cgradeset[11-4], C; the range spans D- to A.
		/// </summary>
		public void setchar()
		{
		    double grange=0;
		    
		    grange=gpaletbounds[2]-gpaletbounds[3];
		    
		    double sevalue=0;
		    
		   for(int i=0;i<100;i++)
		   {
            
	        if(i<=gpaletbounds[3]-1)
	        {
	        charset[i]=cgradeset[cgradeset.Length-1];
	        }else if(i>=gpaletbounds[2]-1)
	        {
	        charset[i]=cgradeset[0];
	        }else
	        if(i<gpaletbounds[2]-1)
	        {
	        sevalue=(i-(gpaletbounds[3]-1))*(cgradeset.Length-2)/grange;


	        charset[i]=cgradeset[(cgradeset.Length-2)-(int)sevalue];
	        
	        }
	       }
		     
		}		

		
		
		/// <summary>
		/// Places sections left to right from srow, all at y 50. After a section with a fourth
		/// subsection, the next starts 40 pixels right of its last column; otherwise 110 past the
		/// running position.
		/// </summary>
		public void set_controls(int srow)
		{
		
			
			for(int i=0;i<nsections;i++)
			{
			
			    if(i!=0 && sections[i-1].subsections[3]!=null)
			    {
				    srow = sections[i-1].subsections[sections[i-1].nsubsec-1].txb_svalin[0].Left+40;
                           
				    sections[i].lbl_sec.Text=sections[i].percent.ToString()+"% "+sections[i].secname;
				    sections[i].set_controls(srow,50);
				    srow+=110;
				    
				    
			    }else if(i==0)
			    {
			        sections[i].lbl_sec.Text="Students";
				    sections[i].set_controls(srow,50);
				    srow+=110;
			    }else
			    {
				    sections[i].lbl_sec.Text=sections[i].percent.ToString()+"% "+sections[i].secname;
				    sections[i].set_controls(srow,50);
				    srow+=110;
			    }


			}


		}

		
		public void rem_controls()
		{
		
			for(int i=0;i<nsections;i++)
			{
				sections[i].rem_controls();


			}
			
			// Only the first nstu row labels are placed on the form, matching add_controls.
			for(int i=0;i<nstu;i++)mygradebookmain.mainform.Controls.Remove(lbl_num[i]);

		}



		public void add_controls()
		{
		
			

			for(int i=0;i<nsections;i++)
			{
				
				
				sections[i].add_controls();

				
			}
		
			
			for(int i=0;i<nstu;i++)mygradebookmain.mainform.Controls.AddRange(new Control[] {lbl_num[i]});
			
		}
	
		

		/// <summary>
		/// Tab order runs down each column: every student in one subsection, then the next
		/// subsection, section by section, then the section buttons. With two students it goes
		/// column one rows 1 and 2, then column two rows 1 and 2.
		/// </summary>
		public void settabdown()
		{

		int i=0;

			for(int j=0;j<nsections;j++)
			{
				for(int k=0;k<sections[j].nsubsec;k++)
				{
			
						for(int n=0;n<nstu;n++)
						{
				    		sections[j].subsections[k].txb_svalin[n].TabIndex=i;
				    		i++;
						}
				}

			}


			for(int j=0;j<nsections;j++)
			{

				    sections[j].btn_sec.TabIndex=i;
				    i++;

			}


		}

		/// <summary>
		/// Tab order runs across each student's row through every section and subsection before the
		/// next student, then the section buttons.
		/// </summary>
		public void settabacc()
		{

		int i=0;


			for(int j=0;j<nstu;j++)
			{
			
				for(int k=0;k<nsections;k++)
				{
			
						for(int n=0;n<sections[k].nsubsec;n++)
						{
				    		sections[k].subsections[n].txb_svalin[j].TabIndex=i;
				    		i++;
						}
				}

			}


			for(int j=0;j<nsections;j++)
			{

				    sections[j].btn_sec.TabIndex=i;
				    i++;

			}

		}
		
		/// <summary>
		/// Gives each cell in sections 1 onward, the totals included, a z-score and T-score from
		/// its subsection's mean and stddev, read after calcave. A score of 80 with mean 70 and
		/// stddev 5 gives Z 2 and T 70; a zero stddev gives Z 0 and T 50.
		/// </summary>
		public void calculatez()
		{
		for(int i=1;i<nsections;i++)
		{
        for(int k=0;k<sections[i].nsubsec;k++)
		{
		mygradebookmain.gbook.sections[i].subsections[k].calcave();
		for(int j=0;j<mygradebookmain.gbook.nstu;j++)
		{
			if(mygradebookmain.gbook.sections[i].subsections[k].stddev!=0)
			{
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._Z = (mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j].dval-mygradebookmain.gbook.sections[i].subsections[k].mean)/mygradebookmain.gbook.sections[i].subsections[k].stddev;
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._T = (mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._Z*10)+50;
			}else
			{
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._Z = 0;
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._T = (mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._Z*10)+50;
			}
		}
		}
		}
		}
		public void calculate()
		{

		if(!nocalc)
		{
		nocalc = true;
		
		double total=0,section=0,gtotal=0,gpa=0,gpat=0;
		double segt = 0;
		double secpoints=0;
		double secscore=0;
	
		calculatez();

		double secx;
		double secy;		
		// segt sums the percents of graded sections whose type is not 1 and becomes the totals
		// block's percent.
		for(int i=1;i<nsections-1;i++)
		{
				
			if(sections[i].type!=1)
			{
			
			segt=segt+sections[i].percent;
			}		
					
		}		
			
	 sections[nsections - 1].percent = (int)segt;
		for(int j=0;j<nstu;j++)			
		{
		
			
			for(int i=1;i<nsections-1;i++)
			{
			// Scores and points add up over the section's subsections; a cell scoring above its
			// subsection's points turns red.
			for(int k=0;k<sections[i].nsubsec;k++)		
			{
			
			section=section+mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j].dval;
			secpoints=secpoints+mygradebookmain.gbook.sections[i].subsections[k].points;
			
			secx=mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j].dval;
            secy=mygradebookmain.gbook.sections[i].subsections[k].points;
			
			gpat=gpat+mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j]._T;
			
			if(secx>secy)
			{
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j].ForeColor=Color.Red;
			}else
			{
			mygradebookmain.gbook.sections[i].subsections[k].txb_svalin[j].ForeColor=Color.Black;
			}
			
			}
	        // Only the next statement depends on this test. A 40% section scoring 18 and 9 out of
	        // 20 and 10 adds 40*27/30 = 36 to total.
	        if(secpoints!=0)

			secscore=secscore+((sections[i].percent*section)/secpoints);
			// Type-1 sections count toward total but not the T average. A section averaging T 60
			// with percent 40 and segt 100 adds 24.
			if((mygradebookmain.gbook.sections[i].nsubsec!=0)&&(mygradebookmain.gbook.sections[i].type!=1))
			{			
			gpat=gpat/mygradebookmain.gbook.sections[i].nsubsec;
			
			gtotal=gtotal+(gpat*sections[i].percent)/segt;
			}
			section=0;
			secpoints=0;
			
			total=total+secscore;
			secscore=0;
			
			
			
			gpat=0;
			gpa=gpa+gtotal;
			
			gtotal=0;
			}
			
			
					
			sections[nsections-1].subsections[0].txb_svalin[j].dval=total;
			sections[nsections-1].subsections[3].txb_svalin[j].dval=gpa;
		
		
			
			// The display is cut to four characters; dval keeps the full value.
			if(gpa.ToString().Length>4)
			{
			sections[nsections-1].subsections[3].txb_svalin[j].Text=gpa.ToString().Substring(0,4);
			}else{
			sections[nsections-1].subsections[3].txb_svalin[j].Text=gpa.ToString();
			}

					secx=sections[nsections-1].subsections[0].txb_svalin[j].dval;
		            secy=mygradebookmain.gbook.sections[nsections-1].subsections[0].points;		
			
			if(secx>secy)
			{
			sections[nsections-1].subsections[0].txb_svalin[j].ForeColor=Color.Red;
			sections[nsections-1].subsections[1].txb_svalin[j].ForeColor=Color.Red;
			sections[nsections-1].subsections[2].txb_svalin[j].ForeColor=Color.Red;					
			}else
			{						
			sections[nsections-1].subsections[0].txb_svalin[j].ForeColor=Color.Black;
			sections[nsections-1].subsections[1].txb_svalin[j].ForeColor=Color.Black;
			sections[nsections-1].subsections[2].txb_svalin[j].ForeColor=Color.Black;			
			}
			
			
			if(total.ToString().Length>4)
			{
			sections[nsections-1].subsections[0].txb_svalin[j].Text=total.ToString().Substring(0,4);
			}else{
			sections[nsections-1].subsections[0].txb_svalin[j].Text=total.ToString();
			}
			
			
			total=0;
			gpa=0;

		}
		
			nocalc = false;
		}

			// Runs again so the totals block's T-scores reflect the totals just written;
			// subsection 4 then takes each student's T of the percent total.
			calculatez();

			
		for(int j=0;j<nstu;j++)
		{
         sections[nsections-1].subsections[4].txb_svalin[j].dval=sections[nsections-1].subsections[0].txb_svalin[j]._T;
         
        
	        
         double valx=sections[nsections-1].subsections[4].txb_svalin[j].dval;
         // Students whose T is 0 or less get no GPA or letter update.
         if(valx>0)
         {
          if(valx.ToString().Length>4)
			{
			sections[nsections-1].subsections[4].txb_svalin[j].Text=valx.ToString().Substring(0,4);
			}else{
			sections[nsections-1].subsections[4].txb_svalin[j].Text=valx.ToString();
			}	        
	        
	        valx=0;
           		if(mygradebookmain.gbook.gpaletcalc[0])
	        {
	        	valx=sections[nsections-1].subsections[0].txb_svalin[j].dval;
	        }else if(mygradebookmain.gbook.gpaletcalc[1])
	        {
	        	valx=sections[nsections-1].subsections[3].txb_svalin[j].dval;
	        }else if(mygradebookmain.gbook.gpaletcalc[2])
	        {
	        	valx=sections[nsections-1].subsections[4].txb_svalin[j].dval;
	        }
	        
		        // The chosen total is truncated to a whole percent: 1 to 100 read slot percent-1,
		        // 0 gives GPA 0, anything else leaves the cell as it was.
		        if((int)valx >0 && (int)valx<101)
		        {

		        sections[nsections-1].subsections[1].txb_svalin[j].dval=gpaset[(int)valx-1];

		        	if(gpaset[(int)valx-1].ToString().Length>3)
			        {
			        sections[nsections-1].subsections[1].txb_svalin[j].Text=gpaset[(int)valx-1].ToString().Substring(0,3);
			        }else{
			        sections[nsections-1].subsections[1].txb_svalin[j].Text=gpaset[(int)valx-1].ToString();
			        }
		        
		        }else if((int)valx ==0)
		        {
		        sections[nsections-1].subsections[1].txb_svalin[j].dval=0;
		        sections[nsections-1].subsections[1].txb_svalin[j].Text=((int)valx).ToString();
		        
		        }
	        
	       	if(mygradebookmain.gbook.gpaletcalc[3])
	        {
	        	valx=sections[nsections-1].subsections[0].txb_svalin[j].dval;
	        }else if(mygradebookmain.gbook.gpaletcalc[4])
	        {
	        	valx=sections[nsections-1].subsections[3].txb_svalin[j].dval;
	        }else if(mygradebookmain.gbook.gpaletcalc[5])
	        {
	        	valx=sections[nsections-1].subsections[4].txb_svalin[j].dval;
	        }		        
	        
		        if((int)valx >0 && (int)valx<101)
		        {
		        
         		// gpacell.on_ch skips all parsing when dval is -999, so a cell of that kind keeps
         		// the letter instead of resetting it.
         		sections[nsections-1].subsections[2].txb_svalin[j].dval=-999;		        
		        sections[nsections-1].subsections[2].txb_svalin[j].Text=charset[(int)valx-1];
		        }else if((int)valx ==0)
		        {
		        sections[nsections-1].subsections[2].txb_svalin[j].dval=-999;
		        sections[nsections-1].subsections[2].txb_svalin[j].Text="F";
		        
		        }

         }
		 

		}

		}
	}
}
