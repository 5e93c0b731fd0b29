/*
 * Holds shared static state and helpers for the APED controls. This state includes flags for which
 * tree node kind is shown, per-name lists for pure and binary data nodes, and unit index and
 * caption lookups. ResizeControls lays out child controls from size fractions and the bounds saved
 * in the previous pass, then overwrites those saved bounds. Each call therefore measures change
 * from the last layout. GetRegressionInfo resolves a property value's two compounds from
 * caller-supplied lists and fetches stored help info for them.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace BelneLia.APED.Controls
{
	public class ApedGlobal
	{
		public ApedGlobal()
		{
		}

		/// <summary>
		/// Process-wide databank slot, shared by every user of this static class.
		/// </summary>
		public static IDatabank GDatabank;

		/// <summary>Highest database schema release that the wizards list as a source.</summary>
		public const int APED_DB_SCHEMA_MAX_RELEASE_NUMBER = 38;
		/// <summary>Highest schema release that the update wizard accepts.</summary>
		public const int phase1SchemaVersion = 38;
		/// <summary>Results of Int32.CompareTo.</summary>
		public const int LESSTHAN = -1;
		public const int EQUALTO = 0;

		/// <summary>
		/// Fills apedDatabase.ApedDatabanks (see ApedSharedMethods.GetAllDatabanks).
		/// </summary>
		public static void GetAllDatabanks(IApedDatabase apedDatabase)
		{
			ApedSharedMethods.GetAllDatabanks(apedDatabase);
		}

		/// <summary>
		/// Returns the same fixed text on every call.
		/// </summary>
		public static string GatewayError()
		{
			string errorMessage = "An error occurred when retrieving data from database";
			return errorMessage;
		}

		/// <summary>
		/// True when the string is empty or made only of ' ' characters. For example, "" and "   "
		/// give true, while " \t" gives false because a tab is not a space. A null argument throws
		/// because ToCharArray is called directly.
		/// </summary>
		public static bool IsEmpty(string s)
		{
			char[] charList = s.ToCharArray();

			foreach (char c in charList)
			{
				if (c != ' ')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This flag starts true, unlike the other b-prefixed flags here.
		/// </summary>
		public static bool bAdvancedSearch = true;
		public static string NodeName = "";
		public static bool bDataManager = false;
		public static bool bMW = false;
		public static bool bTB = false;
		public static bool bEdit = false;
		public static bool bCompounds = false;


		public static object PureProperties = null;
		public static object PurePropertyUnits = null;

		public static IApedMMC DataManager = null;

		public static bool bAbort = false;
		public static bool bShow = false;

		public static bool bCheck = false;

		/// <summary>
		/// ApedShowNode clears all fourteen of these flags on every call and then may set one of
		/// them.
		/// </summary>
		public static bool bShowDatabases = false;
		public static bool bShowDatabase = false;
		public static bool bShowCompounds = false;
		public static bool bShowProperties = false;
		public static bool bShowDatabanks = false;
		public static bool bShowPure = false;
		public static bool bShowBinary = false;
		public static bool bShowTernary = false;
		public static bool bShowPair = false;
		public static bool bShowDatabank = false;
		public static bool bShowPureData = false;
		public static bool bShowBinaryData = false;
		public static bool bShowTernaryData = false;
		public static bool bShowPairData = false;

		/// <summary>
		/// Both lists are keyed by node name with bool values. ApedShowNode resets values to false
		/// but never removes keys, so each list keeps every distinct name ever shown.
		/// </summary>
		public static SortedList bPureDataList = new SortedList();
		public static SortedList bBinaryDataList = new SortedList();

		/// <summary>
		/// Control.Name prefixes tested with StartsWith in ResizeControls to pick the sizing rule
		/// for each kind of control.
		/// </summary>
		public static string button = "button";
		public static string checkBox = "checkBox";
		public static string radioButton = "radioButton";
		public static string label = "label";
		public static string statusBar = "statusBar";

		/// <summary>
		/// Clears every show flag and every list value, then sets the one matching showNode to
		/// bShow. For example, (PureData, true, "Water") leaves only bShowPureData and the "Water"
		/// entry true. Passing bShow false, or a showNode with no case, leaves everything false.
		/// </summary>
		public static void ApedShowNode(ApedShow showNode, bool bShow, string nodeName)
		{
			bShowDatabases = false;
			bShowDatabase = false;
			bShowCompounds = false;
			bShowProperties = false;
			bShowDatabanks = false;
			bShowPure = false;
			bShowBinary = false;
			bShowTernary = false;
			bShowPair = false;
			bShowDatabank = false;
			bShowPureData = false;
			bShowBinaryData = false;
			bShowTernaryData = false;
			bShowPairData = false;

			for (int i = 0; i < bPureDataList.Count; i ++)
			{
				// SetByIndex changes the value in place and keeps the key, so the sorted order and
				// the count are unchanged.
				bPureDataList.SetByIndex(i, false);
			}
			
			for (int i = 0; i < bBinaryDataList.Count; i ++)
			{
				bBinaryDataList.SetByIndex(i, false);
			}

			switch(showNode)
			{
				case ApedShow.Databases:
					bShowDatabases = bShow;
					break;
				case ApedShow.Database:
					bShowDatabase = bShow;
					break;
				case ApedShow.Compounds:
					bShowCompounds = bShow;
					break;
				case ApedShow.Properties:
					bShowProperties = bShow;
					break;
				case ApedShow.Databanks:
					bShowDatabanks = bShow;
					break;
				case ApedShow.Pure:
					bShowPure = bShow;
					break;
				case ApedShow.Binary:
					bShowBinary = bShow;
					break;
				case ApedShow.Ternary:
					bShowTernary = bShow;
					break;
				case ApedShow.Pair:
					bShowPair = bShow;
					break;
				case ApedShow.Databank:
					bShowDatabank = bShow;
					break;
				case ApedShow.PureData:					
					// The key is checked first because SortedList.Add throws ArgumentException on
					// a duplicate key.
					if (!bPureDataList.ContainsKey (nodeName))
					{
						bPureDataList.Add(nodeName, bShow);
					}
					else
					{
						int i = bPureDataList.IndexOfKey(nodeName);
						bPureDataList.SetByIndex(i, bShow);
					}
					bShowPureData = bShow;
					break;
				case ApedShow.BinaryData:
					if (!bBinaryDataList.ContainsKey (nodeName))
					{
						bBinaryDataList.Add(nodeName, bShow);
					}
					else
					{
						int i = bBinaryDataList.IndexOfKey(nodeName);
						bBinaryDataList.SetByIndex(i, bShow);
					}
					bShowBinaryData = bShow;
					break;
				case ApedShow.TernaryData:
					bShowTernaryData = bShow;
					break;
				case ApedShow.PairData:
					bShowPairData = bShow;
					break;
			}
		}

		/// <summary>
		/// Preconditions: controlIndexs maps each control's TabIndex to a position in the six
		/// fraction arrays, and controlBounds holds a Rectangle per TabIndex from the last layout.
		/// A missing key makes the unboxing cast throw. TabIndex values must be distinct for the
		/// rebuild at the end to succeed.
		/// </summary>
		public static void ResizeControls(	Control		container,  
											Control.ControlCollection	controls, 
											SortedList	controlIndexs,
											SortedList	controlBounds, 
											double[]	controlLefts,
											double[]	controlWidths,
											double[]	controlRights,
											double[]	controlTops,
											double[]	controlHeights,
											double[]	controlBottoms)
		{
			double containerWidth, containerHeight;
			containerWidth = container.Bounds.Width;
			containerHeight	= container.Bounds.Height;
			// A zero or negative size, as with a minimized container, returns before any control
			// or controlBounds is touched. The saved bounds therefore still describe the last real
			// layout.
			if ((containerWidth <= 0) || (containerHeight <= 0))
			{
				return;
			}
			foreach (Control cmdControl in controls)
			{
			
				int cmdIndex, aSortedlistIndex;
				double aleftPercentage, awidthPercentage, arightPercentage;
				double atopPercentage, aheightPercentage, abottomPercentage;
				int aleft, awidth, aright, atop, aheight, abottom;

				cmdIndex = cmdControl.TabIndex;
				aSortedlistIndex		= (int) controlIndexs[ cmdIndex ];

				aleftPercentage		= controlLefts[		aSortedlistIndex ];
				awidthPercentage	= controlWidths[	aSortedlistIndex ];
				arightPercentage	= controlRights[	aSortedlistIndex ];
				atopPercentage		= controlTops[		aSortedlistIndex ];
				aheightPercentage	= controlHeights[	aSortedlistIndex ];
				abottomPercentage	= controlBottoms[	aSortedlistIndex ];

				// Casting to int truncates. For example, a width fraction of 0.333 in an 800-pixel
				// container gives 266.
				aleft				= (int) ( aleftPercentage	* containerWidth );
				awidth				= (int) ( awidthPercentage	* containerWidth );
				aright				= (int) ( arightPercentage	* containerWidth );
				atop				= (int) ( atopPercentage	* containerHeight );
				aheight				= (int) ( aheightPercentage * containerHeight );
				abottom				= (int) ( abottomPercentage * containerHeight );

				AnchorStyles			anchorStyle		= cmdControl.Anchor;
				bool[]					boundsStyle		= new bool [4];

				// boundsStyle is fresh and all false for each control. After the call, entries 0
				// to 3 mark the Left, Right, Top and Bottom edges that the anchor leaves free.
				ChangeBoundsEdges(anchorStyle, ref boundsStyle);

				int oeft, otop, owidth, oheight;
				// The old width and height come from controlBounds, while left, right, top and
				// bottom below come from the control's current Bounds.
				GetOldBounds(cmdIndex, controlBounds, out oeft, out otop, out owidth, out oheight);

				int left, right, top, bottom;
				left	= cmdControl.Bounds.Left;
				right	= cmdControl.Bounds.Right;
				top		= cmdControl.Bounds.Top;
				bottom	= cmdControl.Bounds.Bottom;

				// A free right edge moves by the width change. For example, old width 100 and new
				// width 150 push right out by 50; a free bottom edge moves by the height change in
				// the same way.
				if ( boundsStyle[1] )
				{
					right	+= awidth  - owidth;
				}
				if ( boundsStyle[3] )
				{
					bottom	+= aheight - oheight;
				}
				
				// A free left or top edge is then placed back from the right or bottom edge.
				// Top|Right thus keeps its right edge and grows leftward.
				if ( boundsStyle[0] )
				{
					left = right  - awidth;
				}
				if ( boundsStyle[2] )
				{
					top	 = bottom - aheight;
				}

				// When three or four edges are free, the left and top computed above are replaced
				// by the container-fraction position.
				if (boundsStyle[0] && boundsStyle[1] && boundsStyle[3])
				{
					left	= aleft;
				}
				if (boundsStyle[0] && boundsStyle[2] && boundsStyle[3])
				{
					left = aleft;
					top	 = atop;
				}
				if (boundsStyle[0] && boundsStyle[1] && boundsStyle[2])
				{
					left = aleft;
					top = atop;
				}
				if (boundsStyle[1] && boundsStyle[2] && boundsStyle[3])
				{
					top = atop;
				}
				if (boundsStyle[0] && boundsStyle[1] && boundsStyle[2] && boundsStyle[3])
				{
					left = aleft;
					top = atop;
				}
				
				// Keeps a 4-pixel margin. For example, in an 800-wide container, left -10 with
				// awidth 798 becomes left 4 with awidth 792. Otherwise the width is trimmed when
				// the control would reach the right edge.
				if ( left <= 0 )
				{
					left		= 4;
					if ( awidth >= ( container.Bounds.Width - 4 ) )
					{
						awidth		= container.Bounds.Width - 8;
					}
				} 
				else if ( (left + awidth) >= container.Bounds.Width )
				{
					awidth = container.Bounds.Width - left - 4;
				}
				
				if ( top <= 0 )
				{
					top		    = 4;
					if ( aheight >= ( container.Bounds.Height - 4 ) )
					{
						aheight		= container.Bounds.Height - 8;
					}
				} 
				else if ( (top + aheight) >= container.Bounds.Height )
				{
					aheight = container.Bounds.Height - top - 4;
				}

				string theControlname;
				theControlname = cmdControl.Name.ToString();	

				// Buttons keep their old size and are shifted within the new proportional box. For
				// example, awidth 200 against owidth 100 and aheight 40 against oheight 30 moves
				// the button right 50 and down 5, then restores 100x30. When a dimension is equal,
				// no branch applies, but the size is still restored.
				if (theControlname.StartsWith(button))
				{
					if (awidth > owidth && aheight>oheight)
					{
						left	+= (awidth-owidth)/2;
						top		+= (aheight-oheight)/2;
					}
					else if ( awidth<owidth && aheight<oheight )
					{
						// When the box shrank, the button is pinned to its right edge, falling
						// back to left 4 if that would leave under 4 pixels.
						if (right - owidth < 4)
						{
							left = 4;
						}
						else
						{
							left = right - owidth;
						}
						top		+= (aheight-oheight)/2;
					}
					else if ( awidth>owidth && aheight<oheight )
					{
						left	+= (awidth-owidth)/2;
						// In this branch the fallback to top 4 starts below 8 pixels, while the
						// other branches use 4.
						if (bottom - oheight < 8)
						{
							top = 4;
						}
						else
						{
							top = bottom - oheight;
						}
					}
					else if ( awidth < owidth && aheight > oheight )
					{
						if (right - owidth < 4)
						{
							left = 4;
						}
						else
						{
							left = right - owidth;
						}
						if (bottom - oheight < 4)
						{
							top = 4;
						}
						else
						{
							top = bottom - oheight;
						}
					}
					awidth = owidth;
					aheight = oheight;
				}
				else if(theControlname.StartsWith(checkBox) || theControlname.StartsWith(radioButton))
				{
					// Check boxes and radio buttons keep their old size but take the new position.
					awidth = owidth;
					aheight = oheight;
				}
				else if(theControlname.StartsWith(statusBar) || theControlname.StartsWith(label))
				{
					// Labels and status bars keep their old height but take the new width.
					aheight = oheight;
				}

				cmdControl.SetBounds(	left, 
										top, 
										awidth, 
										aheight,
										BoundsSpecified.All );
			}

			// The bounds are rebuilt from the controls' actual final Bounds. The next call's old
			// sizes are this call's results, including clamping and button size restoring.
			controlBounds.Clear();
			foreach (Control cmdControl in controls)
			{
				int cmdIndex;
				cmdIndex = cmdControl.TabIndex;
				controlBounds.Add(cmdIndex, cmdControl.Bounds );
			}
		}
		/// <summary>
		/// Only sets entries to true and never clears them, so callers must pass an all-false
		/// array. Anchors that combine Top and Bottom with Left, Right or both have no case and
		/// leave all four entries false.
		/// </summary>
		public static void ChangeBoundsEdges(AnchorStyles style, ref bool[] boundsStyle)
		{
			// The flags are converted to int so each combined AnchorStyles value can be matched as
			// one exact case.
			switch (Convert.ToInt32(style))
			{
				case (int) ( AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ):
					boundsStyle[2] = true;
					break;
				case (int) ( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right ):
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Top | AnchorStyles.Right ):
					boundsStyle[0] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Bottom | AnchorStyles.Right ):
					boundsStyle[0] = true;
					boundsStyle[2] = true;
					break;
				case (int) ( AnchorStyles.Bottom | AnchorStyles.Left ):
					boundsStyle[1] = true;
					boundsStyle[2] = true;
					break;
				case (int) ( AnchorStyles.Top | AnchorStyles.Left ):
					boundsStyle[1] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Top | AnchorStyles.Bottom ):
					boundsStyle[0] = true;
					boundsStyle[1] = true;
					break;
				case (int) ( AnchorStyles.Left | AnchorStyles.Right ):
					boundsStyle[2] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Top ):
					boundsStyle[0] = true;
					boundsStyle[1] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Right ):
					boundsStyle[0] = true;
					boundsStyle[2] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.Bottom ):
					boundsStyle[0] = true;
					boundsStyle[1] = true;
					boundsStyle[2] = true;
					break;
				case (int) ( AnchorStyles.Left ):
					boundsStyle[1] = true;
					boundsStyle[2] = true;
					boundsStyle[3] = true;
					break;
				case (int) ( AnchorStyles.None ):
					boundsStyle[0] = true;
					boundsStyle[1] = true;
					boundsStyle[2] = true;
					boundsStyle[3] = true;
					break;
			}
		}
		/// <summary>
		/// controlBounds must hold a boxed Rectangle under index; a missing key makes the unboxing
		/// cast throw.
		/// </summary>
		public static void GetOldBounds(int index, SortedList controlBounds, out int oldLeft, out int oldTop, out int oldWidth, out int oldHeight)
		{
			Rectangle arect;

			arect = (Rectangle) controlBounds[ index ];

			oldLeft = arect.Left;
			oldTop = arect.Top;
			oldWidth = arect.Width;
			oldHeight = arect.Height;
		}

		/// <summary>
		/// Maps "C", "F", "K" and "R" to 0 to 3 in the order that GetTempUnit expects back. The
		/// match is case-sensitive, so "c" or any other text gives -1.
		/// </summary>
		public static int GetTempUnitIndex(string TUnit)
		{
			int tUnitInd = -1;
			switch (TUnit)
			{
				case "C":
					tUnitInd = 0;
					break;
				case "F":
					tUnitInd = 1;
					break;
				case "K":
					tUnitInd = 2;
					break;
				case "R":
					tUnitInd = 3;
					break;
			}
			return tUnitInd;
		}
		
		/// <summary>
		/// Same scheme for pressure: "mmHg", "atm", "bar", "Pa", "psi" and "kPa" give 0 to 5, and
		/// anything else gives -1.
		/// </summary>
		public static int GetPressUnitIndex(string PUnit)
		{
			int pUnitInd = -1;
			switch (PUnit)
			{
				case "mmHg":
					pUnitInd = 0;
					break;
				case "atm":
					pUnitInd = 1;
					break;
				case "bar":
					pUnitInd = 2;
					break;
				case "Pa":
					pUnitInd = 3;
					break;
				case "psi":
					pUnitInd = 4;
					break;
				case "kPa":
					pUnitInd = 5;
					break;
			}
			return pUnitInd;
		}

		/// <summary>
		/// Inverse of GetTempUnitIndex. For example, index 2 gives unit "K" and returns
		/// "Temperature, K". An index outside 0 to 3, including -1, falls back to Celsius.
		/// </summary>
		public static string GetTempUnit(int index, out string unit)
		{
			unit = "C";
			string caption = "Temperature, C";
			switch (index)
			{
				case 0:
					unit = "C";
					caption = "Temperature, C";
					break;
				case 1:
					unit = "F";
					caption = "Temperature, F";
					break;
				case 2:
					unit = "K";
					caption = "Temperature, K";
					break;
				case 3:
					unit = "R";
					caption = "Temperature, R";
					break;
			}
			return caption;
		}
		
		/// <summary>
		/// Inverse of GetPressUnitIndex. An index outside 0 to 5 falls back to mmHg.
		/// </summary>
		public static string GetPressUnit(int index, out string unit)
		{
			unit = "mmHg";
			string caption = "Pressure, mmHg";
			switch (index)
			{
				case 0:
					unit = "mmHg";
					caption = "Pressure, mmHg";
					break;
				case 1:
					unit = "atm";
					caption = "Pressure, atm";
					break;
				case 2:
					unit = "bar";
					caption = "Pressure, bar";
					break;
				case 3:
					unit = "Pa";
					caption = "Pressure, Pa";
					break;
				case 4:
					unit = "psi";
					caption = "Pressure, psi";
					break;
				case 5:
					unit = "kPa";
					caption = "Pressure, kPa";
					break;
			}
			return caption;
		}

		/// <summary>
		/// The first compound name is looked up in myWorkingICompoundsI and the second in
		/// myWorkingICompoundsJ. A name missing from its list gives null, and reading Identifier
		/// then throws.
		/// </summary>
		public static void GetRegressionInfo(	IPropertyValue		propertyValue,
												SortedList myWorkingICompoundsI,
												SortedList myWorkingICompoundsJ,
												out IpHelpInfoObject	ipobjHelpInfo)
		{
			ipobjHelpInfo		= null;
			IDatabank	databank = propertyValue.Databank;
			IProperty property	= propertyValue.Property;
			ICompound compound	= propertyValue.Compound;
			IDatabase database	= databank.Database;
			ICompound newAlternateCompound;

			string newPropertyName = property.Name;
			string newICompoundName = compound.Compound1Name;
			string newJCompoundName = compound.Compound2Name;

			newAlternateCompound = (ICompound)myWorkingICompoundsI[ newICompoundName ];
			ICompound newAlternateCompoundJ = (ICompound)myWorkingICompoundsJ[ newJCompoundName ];
			IIdentifier newIIdentifier	= newAlternateCompound.Identifier;
			IIdentifier newJIdentifier	= newAlternateCompoundJ.Identifier;

			// The help object is created and given the database before the fetch. Only this object
			// comes back to the caller; the regression reference text is not returned.
			ipobjHelpInfo = new IpHelpInfoObject();
			ipobjHelpInfo.Database = database;
			string regressionReference;
			ipobjHelpInfo.FetchExistingHelpInfo(databank.Name, newPropertyName, newICompoundName, newIIdentifier.Name, newJCompoundName, 
				newJIdentifier.Name, out regressionReference);
		}
	}
}
