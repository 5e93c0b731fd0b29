/*
 * Writes two kinds of plain-text output under GlobalControl.sharedFilePath, each produced entirely
 * inside the constructor that takes a collection. CreatePropertyReportFile appends a fixed-width
 * table of one property's values per compound to a file named after the property. It sets up the
 * file, title and column header from the first entry that has a value. CreateReactReportFile
 * appends reaction definitions to reactns.dat in two passes over the same collection. The first
 * pass writes an entry for each reaction; the second adds a suffixed entry with constants raised
 * by 0.1 for reactions that have a basis and are not DISS, WATER or ICE.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for CreateReportFile.
	/// </summary>
    class CreatePropertyReportFile  // For Property Report File
	{

        /// <summary>
        /// The writer stays null until the first entry with a value is met, and the close at the
        /// end of WritePropertyReport checks for that.
        /// </summary>
        System.IO.FileInfo fi;
        System.IO.StreamWriter sw;

        ICollection myPropertyValues = null;

        string myFileName = null;
        string myFullFileName = null;
        string myDatabase = null;
        string myDatabank = null;
        string myProperty = null;
        /// <summary>
        /// A single space, written as the blank lines around the title.
        /// </summary>
        string empty = " ";
        string title = "";
        string line = "";

        public CreatePropertyReportFile()
        {
        }

		/// <summary>
		/// The report is written during construction. The parameterless constructor leaves the
		/// collection null and writes nothing.
		/// </summary>
		public CreatePropertyReportFile(ICollection propertyValues)
		{
            myPropertyValues = propertyValues;
            WritePropertyReport();
		}

        /// <summary>
        /// No file is created or opened if no entry has a non-null Value. Every non-null entry,
        /// including the ones skipped here, must still have a Compound, because the name-width pass
        /// reads all of them.
        /// </summary>
        private void WritePropertyReport()
        {
            int numOfElements = 0;
            int maxCompoundNameLength = 0;
            string[] labelList = null;
            int headerLength, length, blankSpace;

            foreach (IPropertyValue ePV in myPropertyValues)
            {
                if (ePV != null && ePV.Value != null)
                {
                    // True only for the first entry with a value, because the three names are set
                    // here and never cleared, so the file, title and header are produced once per
                    // instance.
                    if (myDatabase == null && myDatabank == null && myProperty == null)
                    {
                        IDatabank myDatabankObject = ePV.Databank;
                        IDatabase myDatabaseObject = myDatabankObject.Database;
                        IProperty myPropertyObject = ePV.Property;

                        myDatabase = myDatabaseObject.Alias;
                        myDatabank = myDatabankObject.Name;
                        myProperty = myPropertyObject.Name;

                        // FileInfo.AppendText appends to an existing file or creates it, so
                        // repeated reports for the same property build up in one file.
                        myFileName = myProperty + "_Report.txt";
                  
                        myFullFileName = Path.Combine(GlobalControl.sharedFilePath, myFileName);

                        fi = new System.IO.FileInfo(myFullFileName);
                        sw = fi.AppendText();

                        // Measures the widest compound name over the whole collection, including
                        // entries whose Value is null, so every row pads its name to the same
                        // width.
                        foreach (IPropertyValue ePVs in myPropertyValues)
                        {
                            if (ePVs == null) continue;
                            ICompound myCompoundObject = ePVs.Compound;
                            if (myCompoundObject.Compound1Name.Length > maxCompoundNameLength)
                            {
                                maxCompoundNameLength = myCompoundObject.Compound1Name.Length;
                            }
                        }
 
                        // A label list is used only when it has two or more entries. Otherwise a
                        // multi-element property still widens the title area by its ElementCount,
                        // and a single-element property leaves numOfElements at 0.
                        if (myPropertyObject.LabelList != null && myPropertyObject.LabelList.Length > 1)
                        {
                            labelList = myPropertyObject.LabelList;
                            numOfElements = labelList.Length;
                        }
                        else if (myPropertyObject.ElementCount > 1)
                        {
                            numOfElements = myPropertyObject.ElementCount;
                        }
                        
                        // With 3 elements and a longest name of 12, headerLength is 4 and length
                        // becomes 12 + 3*15 = 57, the width the title is centred in. A
                        // 41-character title then gets (57-41)/2 = 8 leading spaces.
                        headerLength = 1 + numOfElements;

                        length = maxCompoundNameLength;
                        for (int i = 1; i < headerLength; i++) 
                        {
                            length = length + 15;
                        }
                        
                        sw.WriteLine(empty);
                        title = "Report for " + myProperty + " (SI Units) from " + myDatabank + " in " + myDatabase;
                        blankSpace = (length - title.Length) / 2;
                        if (blankSpace > 0)
                        {
                            AddLeftToLine(blankSpace, ref title);
                        }
                        sw.WriteLine(title);
                        sw.WriteLine(empty);

                        line = "";
                        // The column header row is written only when a label list was chosen
                        // above. "COMPONENT" is padded to the name width, and each label is
                        // right-aligned in a 15-character field.
                        if (labelList != null && labelList.Length > 0)
                        {
                            line = "COMPONENT";  //Name
                            blankSpace = maxCompoundNameLength - line.Length;
                            AddRightToLine(blankSpace, ref line);

                            for (int i = 0; i < labelList.Length; i++)
                            {
                                string temp = labelList[i];
                                blankSpace = 15 - temp.Length;
                                AddLeftToLine(blankSpace, ref temp);
                                line = line + temp;
                            }
                            sw.WriteLine(line);
                        }
                    }

                    // Each entry with a value gets one row, starting with its compound name
                    // left-aligned and padded to maxCompoundNameLength.
                    line = ePV.Compound.Compound1Name;

                    blankSpace = maxCompoundNameLength - line.Length;
                    AddRightToLine(blankSpace, ref line);

                    // Value must be a double[]; any other type makes this cast throw
                    // InvalidCastException.
                    double[] valueArray = (double[])ePV.Value;
                    if (valueArray != null)
                    {
                        for (int i = 0; i < valueArray.Length; i++)
                        {
                            // Each value is formatted with the current culture and right-aligned
                            // in 15 characters. A string of 15 or more characters gets no padding
                            // and runs straight into the previous column.
                            string temp = Convert.ToString(valueArray[i]);
                            blankSpace = 15 - temp.Length;
                            AddLeftToLine(blankSpace, ref temp);
                            line = line + temp;
                        }
                        sw.WriteLine(line);
                    }
                }
            }
            
            // Null when no entry had a value, in which case no file was opened.
            if (sw != null)
            {
                sw.Flush();
                sw.Close();
                sw = null;
                fi = null;
            }
        }

        /// <summary>
        /// Prepends length spaces. A zero or negative length leaves the string unchanged.
        /// </summary>
        private void AddLeftToLine(int length, ref string line)
        {
            string temp = "";
            for (int i = 0; i < length; i++)
            {
                temp = temp + " ";
            }
            line = temp + line;
        }

        /// <summary>
        /// Appends length spaces through the ref parameter. A non-positive length adds nothing, so
        /// an over-long name stays unpadded.
        /// </summary>
        private void AddRightToLine(int length, ref string line)
        {
            for (int i = 0; i < length; i++)
            {
                line = line + " ";
            }
        }
    }

    /// <summary>
    /// Both passes share fi, sw and myFileName. The header block is therefore written once, and
    /// both passes append to the same open writer.
    /// </summary>
    class CreateReactReportFile // For React DataFile, reactns.dat 
    {
        System.IO.FileInfo fi;
        System.IO.StreamWriter sw;
        string line = "";
        string empty = " ";
        /// <summary>
        /// An eight-space indent goes before each field under a REACTNS ADD line; two is the gap
        /// written after each equilibrium constant.
        /// </summary>
        string left = "        ";
        string two = "  ";

        ICollection myReactValues = null;

        string myFileName = null;
        string myFullFileName = null;
        string myDatabase = null;
        string myDatabank = null;
        string myReact = null; 

        public CreateReactReportFile()
        {
        }

        public CreateReactReportFile(ICollection ReactValues)
        {
            myReactValues = ReactValues;
            WriteReactReport();
        }

        /// <summary>
        /// Order matters: every WriteUnsymmetric entry comes before any WriteSymmetric entry in the
        /// file, and the writer is closed only after both passes.
        /// </summary>
        private void WriteReactReport()
        {
            WriteUnsymmetric();
            WriteSymmetric();

            if (sw != null)
            {
                sw.Flush();
                sw.Close();
                sw = null;
                fi = null;
            }
        }

        private void WriteUnsymmetric()
        {

            // Each non-null item must be a ReactionObject, or the cast throws
            // InvalidCastException.
            foreach (IReaction eRV in myReactValues)
            {
                if (eRV != null)
                {
                    ReactionObject myReaction = (ReactionObject)eRV;
                    // The comment header block is written only for the first non-null reaction
                    // seen by either pass.
                    if (myFileName == null)
                    {
                        myFileName = "reactns.dat";

                        myFullFileName = Path.Combine(GlobalControl.sharedFilePath, myFileName);
                        
                        fi = new FileInfo(myFullFileName);
                        sw = fi.AppendText();

                        line = "/* $Log: reactns.dat,v $";
                        sw.WriteLine(line);
                        line = "/***********************************************************************/";
                        sw.WriteLine(line);
                        line = "/*    RXNDBANK reactions";
                        sw.WriteLine(line);
                    }

                    ArrayList synonyms = myReaction.Synonyms;
                    ArrayList coefficients = myReaction.Coefficients;
                    ArrayList eqConsts = myReaction.EqConsts;

                    // Uppercased once so the type checks below match whatever case is stored.
                    string reactType = myReaction.Type.ToUpperInvariant();

                    line = "REACTNS ADD " + myReaction.Name.ToUpperInvariant();
                    sw.WriteLine(line);
                    line = left + myReaction.Type.ToUpperInvariant();
                    sw.WriteLine(line);
                    // The count line comes from Synonyms, while the loops below run over
                    // Coefficients and index Synonyms by the same position. Synonyms therefore
                    // needs at least as many items as Coefficients.
                    line = left + synonyms.Count.ToString();
                    sw.WriteLine(line);

                    // Types other than DISS, WATER, ICE, STOIC and SALT get only the three lines
                    // above.
                    if (reactType == "DISS")
                    {
                        for (int i = 0; i < coefficients.Count; i++)
                        {
                            // Convert.ToInt32 rounds a fractional coefficient to the nearest
                            // integer with ties to even, so 2.5 writes 2.
                            int icoeff = Convert.ToInt32(coefficients[i]);
                            // The trailing flag is 1 for a negative coefficient and 0 otherwise. A
                            // coefficient of -2 on synonym h2o writes H2O, -2 and 1, each preceded
                            // by eight spaces.
                            if (icoeff < 0)
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "1";
                            }
                            else
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "0";
                            }
                            sw.WriteLine(line);
                        }

                        // A DISS entry ends with this "*" line instead of constants and a basis.
                        line = left + "*"; // to fit to the old English reader.
                        sw.WriteLine(line);
                    }
                    else if (reactType == "WATER")
                    {
                        for (int i = 0; i < coefficients.Count; i++)
                        {
                            int icoeff = Convert.ToInt32(coefficients[i]);
                            line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString();
                            sw.WriteLine(line);
                        }

                        // All constants go on one line, each followed by two spaces, and the
                        // uppercased basis follows on its own line.
                        line = left;
                        for (int i = 0; i < eqConsts.Count; i++)
                        {
                            line = line + eqConsts[i].ToString() + two;
                        }
                        sw.WriteLine(line);

                        line = left + myReaction.Basis.ToUpperInvariant();
                        sw.WriteLine(line);
                    }
                    else if (reactType == "ICE")
                    {
                        // ICE writes flagged coefficient lines like DISS, then constants and basis
                        // like WATER.
                        for (int i = 0; i < coefficients.Count; i++)
                        {
                            int icoeff = Convert.ToInt32(coefficients[i]);
                            if (icoeff < 0)
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "1";
                            }
                            else
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "0";
                            }
                            sw.WriteLine(line);
                        }

                        line = left;
                        for (int i = 0; i < eqConsts.Count; i++)
                        {
                            line = line + eqConsts[i].ToString() + two;
                        }
                        sw.WriteLine(line);

                        line = left + myReaction.Basis.ToUpperInvariant();
                        sw.WriteLine(line);
                    }
                    else if (reactType == "STOIC")
                    {
                        for (int i = 0; i < coefficients.Count; i++)
                        {
                            int icoeff = Convert.ToInt32(coefficients[i]);
                            line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString();
                            sw.WriteLine(line);
                        }

                        // A null or empty basis writes a "*" line. A basis with no constants
                        // writes nothing more for this reaction.
                        if ((myReaction.Basis == null) || (myReaction.Basis == ""))
                        {
                            line = left + "*";
                            sw.WriteLine(line);
                        }
                        else
                        {
                            if (eqConsts != null && eqConsts.Count > 0)
                            {
                                line = left;
                                for (int i = 0; i < eqConsts.Count; i++)
                                {
                                    line = line + eqConsts[i].ToString() + two;
                                }
                                sw.WriteLine(line);

                                line = left + myReaction.Basis.ToUpperInvariant();
                                sw.WriteLine(line);
                            }
                        }
                    }
                    else if (reactType == "SALT")
                    {
                        for (int i = 0; i < coefficients.Count; i++)
                        {
                            int icoeff = Convert.ToInt32(coefficients[i]);
                            if (icoeff < 0)
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "1";
                            }
                            else
                            {
                                line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "0";
                            }
                            sw.WriteLine(line);
                        }

                        // Same ending as STOIC, following the flagged coefficient lines.
                        if ((myReaction.Basis == null) || (myReaction.Basis == ""))
                        {
                            line = left + "*";
                            sw.WriteLine(line);
                        }
                        else
                        {
                            if (eqConsts != null && eqConsts.Count > 0)
                            {
                                line = left;
                                for (int i = 0; i < eqConsts.Count; i++)
                                {
                                    line = line + eqConsts[i].ToString() + two;
                                }
                                sw.WriteLine(line);

                                line = left + myReaction.Basis.ToUpperInvariant();
                                sw.WriteLine(line);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the second entry, named with a "1" suffix, for qualifying reactions.
        /// </summary>
        private void WriteSymmetric()
        {
            foreach (IReaction eRV in myReactValues)
            {
                if (eRV != null)
                {
                    ReactionObject myReaction = (ReactionObject)eRV;
                    if (myFileName == null)
                    {
                        myFileName = "reactns.dat";

                        myFullFileName = Path.Combine(GlobalControl.sharedFilePath, myFileName);

                        fi = new FileInfo(myFullFileName);
                        sw = fi.AppendText();

                        line = "/* $Log: reactns.dat,v $";
                        sw.WriteLine(line);
                        line = "/***********************************************************************/";
                        sw.WriteLine(line);
                        line = "/*    RXNDBANK reactions";
                        sw.WriteLine(line);
                    }

                    ArrayList synonyms = myReaction.Synonyms;
                    ArrayList coefficients = myReaction.Coefficients;
                    ArrayList eqConsts = myReaction.EqConsts;

                    string reactType = myReaction.Type.ToUpperInvariant();

                    // DISS, WATER and ICE never get a second entry. Any other type with a
                    // non-empty basis does, but only STOIC and SALT get coefficient lines in it.
                    if (reactType != "DISS" && reactType != "WATER" && reactType != "ICE")
                    {
                        if (myReaction.Basis != null && myReaction.Basis != "")
                        {
                            line = "REACTNS ADD " + myReaction.Name.ToUpperInvariant() + "1";
                            sw.WriteLine(line);
                            line = left + myReaction.Type.ToUpperInvariant();
                            sw.WriteLine(line);
                            line = left + synonyms.Count.ToString();
                            sw.WriteLine(line);

                            if (reactType == "STOIC")
                            {
                                for (int i = 0; i < coefficients.Count; i++)
                                {
                                    int icoeff = Convert.ToInt32(coefficients[i]);

                                    line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString();
                                    sw.WriteLine(line);
                                }
                            }
                            else if (reactType == "SALT")
                            {
                                for (int i = 0; i < coefficients.Count; i++)
                                {
                                    int icoeff = Convert.ToInt32(coefficients[i]);
                                    if (icoeff < 0)
                                    {
                                        line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "1";
                                    }
                                    else
                                    {
                                        line = left + synonyms[i].ToString().ToUpperInvariant() + left + icoeff.ToString() + left + "0";
                                    }
                                    sw.WriteLine(line);
                                }
                            }

                            if (eqConsts != null && eqConsts.Count > 0)
                            {
                                line = left;
                                for (int i = 0; i < eqConsts.Count; i++)
                                {
                                    // Unboxing requires each constant to be stored as a double; a
                                    // stored 2.5 is written as 2.6.
                                    double temp = (double)eqConsts[i] + 0.1;
                                    line = line + temp.ToString() + two;
                                }
                                sw.WriteLine(line);

                                // This basis line carries a trailing "1" field that the first
                                // entry's basis line does not have.
                                line = left + myReaction.Basis.ToUpperInvariant() + left + "1";
                                sw.WriteLine(line);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepends length spaces; a non-positive length leaves the string as it was.
        /// </summary>
        private void AddLeftToLine(int length, ref string line)
        {
            string temp = "";
            for (int i = 0; i < length; i++)
            {
                temp = temp + " ";
            }
            line = temp + line;
        }

        /// <summary>
        /// Pads on the right through the ref parameter; a non-positive length adds nothing.
        /// </summary>
        private void AddRightToLine(int length, ref string line)
        {
            for (int i = 0; i < length; i++)
            {
                line = line + " ";
            }
        }
    }
}
