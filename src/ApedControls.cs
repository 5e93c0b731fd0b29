/*
 * Defines plain data-holder classes, each implementing one interface, that carry property values,
 * citations, recorded changes, undo entries, database settings, databank settings and new-databank
 * requests between other parts of the program. Every public member is a get/set property over a
 * private field. None of them validates, converts or has a side effect, so whatever a caller
 * stores, including null, comes back unchanged on the next read. Objects link to each other only
 * through references that callers assign, such as a value holding an IDatabank or a databank
 * holding its IDatabase, and nothing here keeps paired fields in step. The only behavior beyond
 * storage is in ApedDatabase, where Update raises the DatabaseUpdate event to the handlers
 * subscribed at that moment, so handlers must be attached before Update is called.
 */
namespace BelneLia.APED.Controls
{
    #region Namespaces.
    using Stingray.Grid;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    #endregion

    #region Unbound Declarations Class.

    /// <summary>
    /// Aped Property Value class.
    /// </summary>
    public class ApedPropertyValue : IApedPropertyValue
    {        
        #region Declarations. 
        /// <summary>
        /// Starts as an empty string, so Name reads as "" rather than null until assigned. The
        /// setter takes null as readily as any other string, and a null stored there is then
        /// returned as null.
        /// </summary>
        private string myName = "";

        /// <summary>
        /// Typed as object, so any value fits here and the compiler enforces nothing. A reader must
        /// cast back to the runtime type the writer stored, and a wrong guess fails only at that
        /// cast.
        /// </summary>
        private object myPropertyValue;

        /// <summary>
        /// Reference to the owning IApedProperty. It is null until a caller assigns it, and no
        /// member of this class dereferences it, so a null here causes no failure inside the class.
        /// </summary>
        private IApedProperty myApedProperty;

        /// <summary>
        /// Untyped holder that is null until assigned. Its contents are whatever the caller put in,
        /// and nothing here checks that they match ApedCompound below.
        /// </summary>
        private object myCompounds;

        /// <summary>
        /// Stored separately from myCompounds. Setting one leaves the other as it was.
        /// </summary>
        private IApedCompound myApedCompound;

        /// <summary>
        /// Databank reference for this value. It starts null and is only replaced when a caller
        /// sets Databank.
        /// </summary>
        private IDatabank myDatabank;

        /// <summary>
        /// Starts at 1 rather than 0, so a newly built value already reports one element before any
        /// caller sets a count. The setter accepts any int, zero and negative numbers included.
        /// </summary>
        private int myElementCount = 1;

        /// <summary>
        /// Like every ApedChangeType field in this class that has no initializer, this starts at
        /// the enum member whose underlying number is zero and changes only when a caller assigns
        /// it.
        /// </summary>
        private ApedChangeType mybPropertyValue;

        /// <summary>
        /// A separate indicator of the same type as mybPropertyValue. No member of this class
        /// copies one into the other, so a caller that wants the earlier indicator kept must store
        /// it here before overwriting bPropertyValue.
        /// </summary>
        private ApedChangeType mybOldPropertyValue;

        /// <summary>
        /// Independent of myPropertyValue. Setting Value does not change PropertyValue, and setting
        /// PropertyValue does not change Value.
        /// </summary>
        private object myValue;

        /// <summary>
        /// Untyped and null until assigned. The setter for its change indicator is a different
        /// property and is not triggered by storing a value here.
        /// </summary>
        private object myUncertainty;

        /// <summary>
        /// Untyped and null until assigned. It is stored apart from myUncertainty, and nothing
        /// links the two.
        /// </summary>
        private object myUncertaintySource;

        /// <summary>
        /// Untyped and null until assigned, so any object or boxed value may be stored here.
        /// </summary>
        private object myDataSourceType;

        /// <summary>
        /// A single citation object, held separately from myCitationList. Adding to the list does
        /// not set this field, and setting this field does not add to the list.
        /// </summary>
        private object myCitation;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myNote;

        /// <summary>
        /// The getter returns this same ArrayList instance rather than a copy, so adding to or
        /// removing from the returned list changes the list this object holds. The field is null
        /// until a caller assigns a list, so reading CitationList and calling a list method without
        /// a null check throws until then.
        /// </summary>
        private ArrayList myCitationList;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myHistory;

        /// <summary>
        /// Help-info reference that is null until assigned. Nothing in this class calls into it.
        /// </summary>
        private IpHelpInfoObject myIpobjHelpInfo;

        /// <summary>
        /// Change indicator kept beside myValue. The Value setter leaves it untouched and the
        /// bValue setter leaves Value untouched, so callers must set both to keep them consistent.
        /// </summary>
        private ApedChangeType mybValue;

        /// <summary>
        /// Set only through bUncertainty. Storing a new Uncertainty does not change it.
        /// </summary>
        private ApedChangeType mybUncertainty;

        /// <summary>
        /// Set only through bUncertaintySource. It starts at the enum's zero-valued member.
        /// </summary>
        private ApedChangeType mybUncertaintySource;

        /// <summary>
        /// Set only through bDataSourceType. It starts at the enum's zero-valued member.
        /// </summary>
        private ApedChangeType mybDataSourceType;

        /// <summary>
        /// Set only through bCitation. Changing Citation or CitationList leaves it as it was.
        /// </summary>
        private ApedChangeType mybCitation;

        /// <summary>
        /// Set only through bNote.
        /// </summary>
        private ApedChangeType mybNote;

        /// <summary>
        /// Set only through bHistory.
        /// </summary>
        private ApedChangeType mybHistory;
        
        /// <summary>
        /// No data field in this class matches this indicator. It exists only as a flag that
        /// callers set and read through bRegressionInfo.
        /// </summary>
        private ApedChangeType mybRegressionInfo;

        /// <summary>
        /// Explicitly false, which is also the default a bool field would get without an
        /// initializer. Unlike the indicators above it is a bool, so it holds only set or not set
        /// rather than an ApedChangeType member.
        /// </summary>
        private bool mybIdentifier = false;

        /// <summary>
        /// Explicitly false. It is a plain flag that callers set and read, and nothing in this
        /// class acts on it.
        /// </summary>
        private bool mybGlobal = false;
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves every field at its declared default: an empty name, an element count of 1, false
        /// flags, null references and zero-valued change indicators. Callers fill in whatever else
        /// they need through the properties.
        /// </summary>
        public ApedPropertyValue()
        {           
        }
        #endregion
        

        #region Public interface.
        // IApedPropertyValue.
        /// <summary>
        /// Aped element name.
        /// </summary>
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                // Stored exactly as given, with no trimming and no null check.
                myName = value;
            }
        }


        /// <summary>
        /// Property values.
        /// </summary>
        public object PropertyValue
        {
            get
            {
                return myPropertyValue;
            }
            set
            {
                // Replaces the stored object without comparing it to the old one, and the change
                // indicators are not updated.
                myPropertyValue = value;
            }
        }


        /// <summary>
        /// ApedProperty Object.
        /// </summary>
        public IApedProperty ApedProperty
        {
            get
            {
                return myApedProperty;
            }
            set
            {
                // The old reference is simply dropped. The previous property object is not
                // notified or modified.
                myApedProperty = value;
            }
        }


        /// <summary>
        /// Property element compounds.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// Apedo Compound Object.
        /// </summary>
        public IApedCompound ApedCompound
        {
            get
            {
                return myApedCompound;
            }
            set
            {
                myApedCompound = value;
            }
        }


        /// <summary>
        /// Databank Object for this element.
        /// </summary>
        public IDatabank Databank
        {
            get
            {
                return myDatabank;
            }
            set
            {
                // Replaces only this value's databank reference. The IDatabank object itself is
                // not changed.
                myDatabank = value;
            }
        }


        /// <summary>
        /// Property element count.
        /// </summary>
        public int ElementCount
        {
            get
            {
                return myElementCount;
            }
            set
            {
                // No range check is made, so a count of 0 or below is stored as given.
                myElementCount = value;
            }
        }


        /// <summary>
        /// Property Value.
        /// </summary>
        public object Value
        {
            get
            {
                return myValue;
            }
            set
            {
                // Storing a value here leaves bValue as it was. Update that indicator separately
                // when it should reflect this change.
                myValue = value;
            }
        }


        /// <summary>
        /// Uncertainty.
        /// </summary>
        public object Uncertainty
        {
            get
            {
                return myUncertainty;
            }
            set
            {
                myUncertainty = value;
            }
        }


        /// <summary>
        /// Uncertainty Source.
        /// </summary>
        public object UncertaintySource
        {
            get
            {
                return myUncertaintySource;
            }
            set
            {
                myUncertaintySource = value;
            }
        }


        /// <summary>
        /// Data source type.
        /// </summary>
        public object DataSourceType
        {
            get
            {
                return myDataSourceType;
            }
            set
            {
                myDataSourceType = value;
            }
        }


        /// <summary>
        /// Citation.
        /// </summary>
        public object Citation
        {
            get
            {
                return myCitation;
            }
            set
            {
                myCitation = value;
            }
        }


        /// <summary>
        /// Citation list.
        /// </summary>
        public ArrayList CitationList
        {
            get
            {
                return myCitationList;
            }
            set
            {
                // Replaces the list reference. The previously held list is not cleared, copied or
                // merged, and other holders of it keep their own reference.
                myCitationList = value;
            }
        }


        /// <summary>
        /// Note.
        /// </summary>
        public object Note
        {
            get
            {
                return myNote;
            }
            set
            {
                myNote = value;
            }
        }


        /// <summary>
        /// History.
        /// </summary>
        public object History
        {
            get
            {
                return myHistory;
            }
            set
            {
                myHistory = value;
            }
        }


        /// <summary>
        /// Help info object.
        /// </summary>
        public IpHelpInfoObject IpobjHelpInfo
        {
            get
            {
                return myIpobjHelpInfo;
            }
            set
            {
                myIpobjHelpInfo = value;
            }
        }


        /// <summary>
        /// Property value changed indicator.
        /// </summary>
        public ApedChangeType bPropertyValue
        {
            get
            {
                return mybPropertyValue;
            }
            set
            {
                // Assigning here does not move the earlier value into bOldPropertyValue. That
                // copy, if needed, is the caller's job and must happen before this setter runs.
                mybPropertyValue = value;
            }
        }
        
        /// <summary>
        /// A separate indicator of the same type as bPropertyValue. It changes only when a caller
        /// assigns it directly.
        /// </summary>
        public ApedChangeType bOldPropertyValue
        {
            get
            {
                return mybOldPropertyValue;
            }
            set
            {
                // Stored as given. No member of this class reads it back or compares it with
                // bPropertyValue.
                mybOldPropertyValue = value;
            }
        }


        /// <summary>
        /// Property value changed indicator.
        /// </summary>
        public ApedChangeType bValue
        {
            get
            {
                return mybValue;
            }
            set
            {
                mybValue = value;
            }
        }


        /// <summary>
        /// Uncertainty changed indicator.
        /// </summary>
        public ApedChangeType bUncertainty
        {
            get
            {
                return mybUncertainty;
            }
            set
            {
                mybUncertainty = value;
            }
        }


        /// <summary>
        /// Uncertainty source changed indicator.
        /// </summary>
        public ApedChangeType bUncertaintySource
        {
            get
            {
                return mybUncertaintySource;
            }
            set
            {
                mybUncertaintySource = value;
            }
        }


        /// <summary>
        /// Data source changed indicator.
        /// </summary>
        public ApedChangeType bDataSourceType
        {
            get
            {
                return mybDataSourceType;
            }
            set
            {
                mybDataSourceType = value;
            }
        }


        /// <summary>
        /// Citation changed indicator.
        /// </summary>
        public ApedChangeType bCitation
        {
            get
            {
                return mybCitation;
            }
            set
            {
                mybCitation = value;
            }
        }


        /// <summary>
        /// Note changed indicator.
        /// </summary>
        public ApedChangeType bNote
        {
            get
            {
                return mybNote;
            }
            set
            {
                mybNote = value;
            }
        }


        /// <summary>
        /// History changed indicator.
        /// </summary>
        public ApedChangeType bHistory
        {
            get
            {
                return mybHistory;
            }
            set
            {
                mybHistory = value;
            }
        }


        /// <summary>
        /// RegressionInfo changed indicator.
        /// </summary>
        public ApedChangeType bRegressionInfo
        {
            get
            {
                return mybRegressionInfo;
            }
            set
            {
                mybRegressionInfo = value;
            }
        }


        /// <summary>
        /// Property Value identifier changed indicator.
        /// </summary>
        public bool bIdentifier
        {
            get
            {
                return mybIdentifier;
            }
            set
            {
                // This is a plain bool, unlike the ApedChangeType indicators above, so it can only
                // say set or not set.
                mybIdentifier = value;
            }
        }


        /// <summary>
        /// Global property value indicator.
        /// </summary>
        public bool bGlobal
        {
            get
            {
                return mybGlobal;
            }
            set
            {
                // Storing true or false has no effect inside this class. Only code that reads
                // bGlobal acts on it.
                mybGlobal = value;
            }
        }
        #endregion


    }



    /// <summary>
    /// Apedo Citation class.
    /// </summary>
    public class ApedCitation : IApedCitation
    {  
        #region Declarations.
        /// <summary>
        /// Starts empty. Nothing here generates or checks the key, so whether it is unique depends
        /// entirely on whoever assigns it.
        /// </summary>
        private string myKey="";

        /// <summary>
        /// Held beside the separate text fields below. Setting Citation does not fill Title,
        /// Authors and the rest, and setting those fields does not change this object.
        /// </summary>
        private ICitation myCitation;

        /// <summary>
        /// Links the citation to a property by name only, as a string, and starts empty.
        /// </summary>
        private string myPropertyName="";

        /// <summary>
        /// Databank reference that is null until assigned.
        /// </summary>
        private IDatabank myDatabank;

        /// <summary>
        /// Kept apart from myApedCompound. The two references are not synchronized, so callers must
        /// set each one they rely on.
        /// </summary>
        private ICompound myCompound;

        /// <summary>
        /// Null until assigned, and independent of myCompound.
        /// </summary>
        private IApedCompound myApedCompound;

        /// <summary>
        /// Starts at the enum's zero-valued member and changes only when bCitation is assigned.
        /// Editing the text fields leaves it untouched.
        /// </summary>
        private ApedChangeType mybCitation;

        /// <summary>
        /// No initializer, so it starts false.
        /// </summary>
        private bool mybDatabase;

        /// <summary>
        /// Each text field of the citation, from here through myNotes, starts as an empty string,
        /// so reads return "" rather than null until a caller assigns something.
        /// </summary>
        private string myTitle="";

        /// <summary>
        /// Held as one free-text string. Nothing splits or validates it.
        /// </summary>
        private string myAuthors="";

        private string myJournal="";

        private string myVolume="";

        /// <summary>
        /// Book and Journal are separate fields, and nothing here keeps only one of them filled.
        /// </summary>
        private string myBook="";

        private string myPublisher="";

        /// <summary>
        /// Held as free text, so ranges, single pages or anything else are stored unchecked.
        /// </summary>
        private string myPages="";

        /// <summary>
        /// Kept as text only. Nothing parses it or checks its format.
        /// </summary>
        private string myDate="";

        /// <summary>
        /// Separate from the Note held on ApedPropertyValue. Nothing links the two.
        /// </summary>
        private string myNotes="";
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves every string empty, every reference null, bDatabase false and bCitation at the
        /// enum's zero-valued member.
        /// </summary>
        public ApedCitation()
        {
            
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Citation unique key string for tracking.
        /// </summary>
        public string Key
        {
            get
            {
                return myKey;
            }
            set
            {
                // Stored as given. A duplicate or empty key is not detected here.
                myKey = value;
            }
        }


        /// <summary>
        /// Citation object.
        /// </summary>
        public ICitation Citation
        {
            get
            {
                return myCitation;
            }
            set
            {
                // Replaces the citation reference only. The text fields keep their earlier
                // contents.
                myCitation = value;
            }
        }


        /// <summary>
        /// Property name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return myPropertyName;
            }
            set
            {
                myPropertyName = value;
            }
        }


        /// <summary>
        /// Databank object.
        /// </summary>
        public IDatabank Databank
        {
            get
            {
                return myDatabank;
            }
            set
            {
                myDatabank = value;
            }
        }


        /// <summary>
        /// Compound object.
        /// </summary>
        public ICompound Compound
        {
            get
            {
                return myCompound;
            }
            set
            {
                // Setting Compound leaves ApedCompound as it was.
                myCompound = value;
            }
        }


        /// <summary>
        /// Apedo Compound object.
        /// </summary>
        public IApedCompound ApedCompound
        {
            get
            {
                return myApedCompound;
            }
            set
            {
                // Setting ApedCompound leaves Compound as it was.
                myApedCompound = value;
            }
        }


        /// <summary>
        /// Citation changed indicator.
        /// </summary>
        public ApedChangeType bCitation
        {
            get
            {
                return mybCitation;
            }
            set
            {
                // Not updated by any other setter in this class, so it reflects only what a caller
                // last assigned.
                mybCitation = value;
            }
        }


        /// <summary>
        /// Citation Title.
        /// </summary>
        public string Title
        {
            get
            {
                return myTitle;
            }
            set
            {
                myTitle = value;
            }
        }


        /// <summary>
        /// Citation Authors.
        /// </summary>
        public string Authors
        {
            get
            {
                return myAuthors;
            }
            set
            {
                myAuthors = value;
            }
        }


        /// <summary>
        /// Citation Journal.
        /// </summary>
        public string Journal
        {
            get
            {
                return myJournal;
            }
            set
            {
                myJournal = value;
            }
        }


        /// <summary>
        /// Citation Volume.
        /// </summary>
        public string Volume
        {
            get
            {
                return myVolume;
            }
            set
            {
                myVolume = value;
            }
        }


        /// <summary>
        /// Citation Book.
        /// </summary>
        public string Book
        {
            get
            {
                return myBook;
            }
            set
            {
                myBook = value;
            }
        }


        /// <summary>
        /// Citation Publisher.
        /// </summary>
        public string Publisher
        {
            get
            {
                return myPublisher;
            }
            set
            {
                myPublisher = value;
            }
        }


        /// <summary>
        /// Citation Pages.
        /// </summary>
        public string Pages
        {
            get
            {
                return myPages;
            }
            set
            {
                myPages = value;
            }
        }


        /// <summary>
        /// Citation Dates.
        /// </summary>
        public string Date
        {
            get
            {
                return myDate;
            }
            set
            {
                myDate = value;
            }
        }


        /// <summary>
        /// Citation Notes.
        /// </summary>
        public string Notes
        {
            get
            {
                return myNotes;
            }
            set
            {
                myNotes = value;
            }
        }


        /// <summary>
        /// Citation Database indicator.
        /// </summary>
        public bool bDatabase
        {
            get
            {
                return mybDatabase;
            }
            set
            {
                // Stored as given and never read by this class.
                mybDatabase = value;
            }
        }
        #endregion

    }


    /// <summary>
    /// Aped Property Change class.
    /// </summary>
    public class ApedPropertyChange : IApedPropertyChange
    {        
        #region Declarations.
        /// <summary>
        /// Starts empty and is never checked for uniqueness here.
        /// </summary>
        private string myKey="";

        /// <summary>
        /// Names the property as a string only. The reference to it is held separately in
        /// myApedProperty.
        /// </summary>
        private string myPropertyName="";

        /// <summary>
        /// Holds the databank by name only, as a string, unlike the property and compound, which
        /// are held by reference below.
        /// </summary>
        private string myDatabankName="";

        /// <summary>
        /// Untyped, so any collection or value can be stored. It is null until assigned.
        /// </summary>
        private object myCompounds;

        /// <summary>
        /// Null until assigned. It is not filled from myPropertyName.
        /// </summary>
        private IApedProperty myApedProperty;

        /// <summary>
        /// Null until assigned. It is independent of myCompounds.
        /// </summary>
        private IApedCompound myApedCompound;

        /// <summary>
        /// Untyped. It holds whatever value the caller recorded, boxed if it is a value type.
        /// </summary>
        private object myValue;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myGUIProperty;

        /// <summary>
        /// Explicitly starts at ApedPropertyChangeType.Unknown, so a change whose kind was never
        /// set can be recognized by that value.
        /// </summary>
        private ApedPropertyChangeType myType=
                ApedPropertyChangeType.Unknown;

        /// <summary>
        /// Unlike myType this field has no initializer and starts at the enum's zero-valued member.
        /// The two type fields are independent, and setting one does not affect the other.
        /// </summary>
        private ApedChangeType myChangeType;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myAttributeList;
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves strings empty, references null, Type at Unknown and ChangeType at the enum's
        /// zero-valued member.
        /// </summary>
        public ApedPropertyChange()
        {
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Undo key unque identifier.
        /// </summary>
        public string Key
        {
            get
            {
                return myKey;
            }
            set
            {
                // Stored as given. A duplicate key is not rejected here.
                myKey = value;
            }
        }


        /// <summary>
        /// Property name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return myPropertyName;
            }
            set
            {
                myPropertyName = value;
            }
        }


        /// <summary>
        /// Databank name.
        /// </summary>
        public string DatabankName
        {
            get
            {
                return myDatabankName;
            }
            set
            {
                // A name that no longer matches any databank is still accepted, because no lookup
                // happens.
                myDatabankName = value;
            }
        }


        /// <summary>
        /// Compounds name list.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// ApedProperty Object.
        /// </summary>
        public IApedProperty ApedProperty
        {
            get
            {
                return myApedProperty;
            }
            set
            {
                myApedProperty = value;
            }
        }


        /// <summary>
        /// ApedCompound Object.
        /// </summary>
        public IApedCompound ApedCompound
        {
            get
            {
                return myApedCompound;
            }
            set
            {
                myApedCompound = value;
            }
        }


        /// <summary>
        /// Changed value.
        /// </summary>
        public object Value
        {
            get
            {
                return myValue;
            }
            set
            {
                // Stored without a copy, so a mutable object put here stays shared with the
                // caller.
                myValue = value;
            }
        }


        /// <summary>
        /// GUI property objects.
        /// </summary>
        public object GUIProperty
        {
            get
            {
                return myGUIProperty;
            }
            set
            {
                myGUIProperty = value;
            }
        }


        /// <summary>
        /// Change type.
        /// </summary>
        public ApedPropertyChangeType Type
        {
            get
            {
                return myType;
            }
            set
            {
                // Any member of ApedPropertyChangeType is accepted, including Unknown, which is
                // how Type can be returned to its initial value.
                myType = value;
            }
        }


        /// <summary>
        /// Change type.
        /// </summary>
        public ApedChangeType ChangeType
        {
            get
            {
                return myChangeType;
            }
            set
            {
                // Setting ChangeType does not alter Type, and setting Type does not alter
                // ChangeType.
                myChangeType = value;
            }
        }


        /// <summary>
        /// Attribute list object.
        /// </summary>
        public object AttributeList
        {
            get
            {
                return myAttributeList;
            }
            set
            {
                myAttributeList = value;
            }
        }
        #endregion
    }


    /// <summary>
    /// Apedo Undo Field class.
    /// </summary>
    public class ApedUndoField : IApedUndoField
    {  
        #region Declarations.
        /// <summary>
        /// Identifies this undo entry itself and is separate from myChangeKey. Both start empty,
        /// and neither is checked for uniqueness here.
        /// </summary>
        private string myKey="";

        /// <summary>
        /// Starts empty. This class never looks up or verifies the change that the key names.
        /// </summary>
        private string myChangeKey="";

        /// <summary>
        /// Free-form string that stays empty until set.
        /// </summary>
        private string myField="";

        /// <summary>
        /// Name only. No property reference is kept on this class.
        /// </summary>
        private string myPropertyName="";

        /// <summary>
        /// Databank name as a string. It starts empty.
        /// </summary>
        private string myDatabankName="";

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myCompounds;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IApedCompound myApedCompound;

        /// <summary>
        /// Starts at Unknown, the same default that ApedPropertyChange uses for its Type.
        /// </summary>
        private ApedPropertyChangeType myType=
                ApedPropertyChangeType.Unknown;

        /// <summary>
        /// Untyped. It holds whatever value the caller records for this entry.
        /// </summary>
        private object myValue;

        /// <summary>
        /// No initializer, so it starts false until a caller sets it.
        /// </summary>
        private bool mybAdd;
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves every string empty, references null, Type at Unknown and bAdd false.
        /// </summary>
        public ApedUndoField()
        {
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Unique key identifier of the undo field object.
        /// </summary>
        public string Key
        {
            get
            {
                return myKey;
            }
            set
            {
                myKey = value;
            }
        }


        /// <summary>
        /// Change key identifier string linking this object to the change
        /// making it reversible.
        /// </summary>
        public string ChangeKey
        {
            get
            {
                return myChangeKey;
            }
            set
            {
                // Accepts any string, including one that matches no recorded change.
                myChangeKey = value;
            }
        }


        /// <summary>
        /// Field string.
        /// </summary>
        public string Field
        {
            get
            {
                return myField;
            }
            set
            {
                myField = value;
            }
        }


        /// <summary>
        /// Property name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return myPropertyName;
            }
            set
            {
                myPropertyName = value;
            }
        }


        /// <summary>
        /// Databank name.
        /// </summary>
        public string DatabankName
        {
            get
            {
                return myDatabankName;
            }
            set
            {
                myDatabankName = value;
            }
        }


        /// <summary>
        /// Compounds name list.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// ApedCompound Object.
        /// </summary>
        public IApedCompound ApedCompound
        {
            get
            {
                return myApedCompound;
            }
            set
            {
                myApedCompound = value;
            }
        }


         /// <summary>
        /// Change type.
        /// </summary>
        public ApedPropertyChangeType Type
        {
            get
            {
                return myType;
            }
            set
            {
                myType = value;
            }
        }


        /// <summary>
        /// Changed value.
        /// </summary>
        public object Value
        {
            get
            {
                return myValue;
            }
            set
            {
                // Stored by reference for objects, so later changes to a mutable object show up
                // here too.
                myValue = value;
            }
        }


        /// <summary>
        /// Reverse action.
        /// </summary>
        public bool bAdd
        {
            get
            {
                return mybAdd;
            }
            set
            {
                // Only stores the flag. Nothing in this class performs the action it describes.
                mybAdd = value;
            }
        }
        #endregion
    } // End of ApedUndoField.

        

    /// <summary>
    /// Apedo Database class.
    /// </summary>
    public class ApedDatabase : IApedDatabase
    {
        #region Declarations.
        /// <summary>
        /// Apedo database object.
        /// </summary>
        private IDatabase myDatabase;

        /// <summary>
        /// Starts empty, so Name reads "" until assigned.
        /// </summary>
        private string myName = "";

        /// <summary>
        /// Connection settings from here through myServerType are plain strings that start empty
        /// and are returned exactly as stored.
        /// </summary>
        private string myUserName = "";

        /// <summary>
        /// Held as a plain string in memory and returned unchanged by the getter.
        /// </summary>
        private string myPassword = "";

        /// <summary>
        /// Starts true, unlike most bool fields in this class, which start false.
        /// </summary>
        private bool mybLocalDBSQL = true;

        /// <summary>
        /// Starts at 3 until a caller sets it. The setter accepts any int with no range check.
        /// </summary>
        private int myServerRole = 3;
        
        /// <summary>
        /// Starts at 3, the same as myServerRole, and is stored independently of it.
        /// </summary>
        private int myDatabaseRole = 3;

        /// <summary>
        /// Starts empty and is returned as stored.
        /// </summary>
        private string myCreatorPwd = "";

        /// <summary>
        /// Starts empty and is kept apart from mySourceServerName.
        /// </summary>
        private string myServerName = "";

        /// <summary>
        /// Starts empty. It is not derived from myServerName.
        /// </summary>
        private string mySourceServerName = "";

        /// <summary>
        /// Free text that starts empty. Nothing here checks it against known types.
        /// </summary>
        private string myServerType = "";

        /// <summary>
        /// Typed as object, while mySourceDatabase below holds an IDatabase. The two are separate
        /// fields and are not kept in step.
        /// </summary>
        private object myApedSourceDatabase;

        /// <summary>
        /// Null until assigned. It is independent of mySourceDatabank and myTargetDatabank.
        /// </summary>
        private IDatabank myDatabank;

        /// <summary>
        /// Untyped and null until assigned. The typed lists that follow are separate fields, and
        /// none of them is derived from this one.
        /// </summary>
        private object myDatabanks;

        /// <summary>
        /// Like the binary, pair, ternary and reaction lists after it, this must be filled by a
        /// caller. Storing myDatabanks does not split it into these groups.
        /// </summary>
        private object myPureDatabanks;

        private object myBinaryDatabanks;

        private object myPairDatabanks;

        private object myTernaryDatabanks;

        private object myReactionDatabanks;

        /// <summary>
        /// Untyped and null until assigned. It is unrelated to myCompounds and myAllCompounds
        /// unless a caller stores the same object in several of them.
        /// </summary>
        private object myFoundCompounds;

        /// <summary>
        /// A single int that starts at 0 and is not computed from myCompounds.
        /// </summary>
        private int myCompoundIds;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myCompounds;

        /// <summary>
        /// Separate from myCompounds. Names are not derived from the compound list here.
        /// </summary>
        private object myCompoundNames;

        private object myCompoundAlias;

        /// <summary>
        /// Untyped and null until assigned. It is independent of the bIdentifier and bIdentifiers
        /// flags.
        /// </summary>
        private object myIdentifiers;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myPropertiesAndParameters;

        /// <summary>
        /// The name lists from here through myPairParameterNameList are stored independently of the
        /// property lists further down.
        /// </summary>
        private object myUnaryPropertyNameList;

        private object myBinaryParameterNameList;

        private object myTernaryParameterNameList;

        private object myPairParameterNameList;

        /// <summary>
        /// Separate from myPropertyUnitRows and myPurePropertyUnits. Storing one does not update
        /// the others.
        /// </summary>
        private object myPropertyUnitsList;

        private object myPropertyUnitRows;

        /// <summary>
        /// Untyped and null until assigned. It is distinct from myDatabanks and myNewDatabanks.
        /// </summary>
        private object myApedDatabanks;

        private object myApedNodes;

        /// <summary>
        /// Storing this list does not fill the text, global, unary, binary, ternary or pair lists
        /// that follow, and setting those does not update this one.
        /// </summary>
        private object myAllProperties;

        private object myTextProperties;

        private object myTextListProperties;

        private object myGlobalProperties;

        private object myUnaryProperties;

        private object myBinaryParameters;
        
        private object myTernaryParameters;

        private object myPairParameters;

        /// <summary>
        /// Separate from myAllChangedReactions and from the mybAllChangedProperties flag.
        /// </summary>
        private object myAllChangedProperties;

        private object myAllChangedReactions;

        /// <summary>
        /// No initializer, so it starts false. Assigning it stores the flag only and has no other
        /// effect in this class.
        /// </summary>
        private bool mybAllChangedProperties;

        /// <summary>
        /// The edited lists from here through myEditedTernaryParameters start null and are
        /// independent of the matching unedited lists above.
        /// </summary>
        private object myEditedPureProperties;

        private object myEditedBinaryParameters;

        private object myEditedPairParameters;

        private object myEditedTernaryParameters;

        /// <summary>
        /// These change indicators, through mybReactionsParameters, all start false and change only
        /// when callers assign them.
        /// </summary>
        private bool mybTextProperties;

        private bool mybTextListProperties;

        private bool mybUnaryProperties;

        private bool mybBinaryParameters;

        private bool mybTernaryParameters;

        private bool mybPairParameters;

        private bool mybReactionsParameters;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myNewDatabanks;

        private object myNewCompounds;

        /// <summary>
        /// Held apart from the databank lists above. It is not computed from them.
        /// </summary>
        private object myAllDatabankNames;

        /// <summary>
        /// Typed IDatabase, unlike myApedSourceDatabase, which is typed as object.
        /// </summary>
        private IDatabase mySourceDatabase;

        private IDatabank mySourceDatabank;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object mySelectedDatabanks;

        private object mySelectedCompounds;

        /// <summary>
        /// Separate from mybIdentifiers further down. The two flags are stored and changed
        /// independently.
        /// </summary>
        private bool mybIdentifier;

        private bool mybProperty;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myCreations;

        /// <summary>
        /// Starts false. It is not tied to whether myNewCompounds holds anything.
        /// </summary>
        private bool mybNewCompounds;

        private object mySelectedProperties;

        /// <summary>
        /// The name and the IDatabank reference in myTargetDatabank are stored separately. Setting
        /// one leaves the other as it was, so callers must keep them matching.
        /// </summary>
        private string myTargetDatabankName = "";

        /// <summary>
        /// Null until assigned. It is independent of myTargetDatabankName.
        /// </summary>
        private IDatabank myTargetDatabank;

        /// <summary>
        /// Distinct from mybIdentifier above, and starts false.
        /// </summary>
        private bool mybIdentifiers;

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool mybSetup;

        /// <summary>
        /// This flag and the four after it start true, so a new ApedDatabase has globals,
        /// properties, compounds, databanks and property values all switched on until a caller
        /// clears them.
        /// </summary>
        private bool mybGlobals = true;

        private bool mybProperties = true;

        private bool mybCompounds = true;

        private bool mybDatabanks = true;

        private bool mybPropertyValues = true;

        /// <summary>
        /// Starts false, unlike mybGlobals above. The two flags are independent.
        /// </summary>
        private bool mybGlobalValues;

        /// <summary>
        /// Starts false, and is changed only through bChange.
        /// </summary>
        private bool mybChange; 

        /// <summary>
        /// Untyped and null until assigned. It is separate from myPropertyValues and
        /// myPurePropertyValues.
        /// </summary>
        private object myGlobalPropertyValues;
               
        private object myPropertyValues;

        private object myPurePropertyValues;

        private object myPurePropertyUnits;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myAllCitations;

        /// <summary>
        /// Starts false. This class only stores the flag and never reads it itself.
        /// </summary>
        private bool mybAbort;

        /// <summary>
        /// Starts true, like the group of flags from mybGlobals onward.
        /// </summary>
        private bool mybView = true;

        /// <summary>
        /// Untyped and separate from myCompounds and myFoundCompounds.
        /// </summary>
        private object myAllCompounds;

        /// <summary>
        /// mybMW, mybTB and mybMWTB are three separate flags that start false. mybMWTB is not
        /// computed from the other two.
        /// </summary>
        private bool mybMW;

        private bool mybTB;

        private bool mybMWTB;

        /// <summary>
        /// Starts empty and is returned as stored. No format is checked.
        /// </summary>
        private string myDataVersion = "";
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves fields at their defaults: the true flags, the role values of 3, empty strings and
        /// null lists. No handler is attached to DatabaseUpdate, so Update does nothing until a
        /// caller subscribes.
        /// </summary>
        public ApedDatabase()
        {
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Update event of the APED Database.
        /// </summary>
        public event ApedDatabaseEventHandler DatabaseUpdate;
        

        /// <summary>
        /// Raise DatabaseUpdate event.
        /// </summary>
        /// <param name="updateType">An update type.</param>
        protected virtual void OnDatabaseUpdate(ApedUpdateType updateType)
        {
            // The event field is null while no handler is attached. Invoking it then would throw
            // NullReferenceException, so the call is skipped.
            if (DatabaseUpdate!= null)
            {
                // Handlers run synchronously on the caller's thread, in subscription order, with
                // this object as sender and updateType passed through unchanged. An exception from
                // one handler stops the remaining handlers and propagates out of Update.
                DatabaseUpdate (this, updateType);
            }
        }


        /// <summary>
        /// Method to raise an event passing update type.
        /// </summary>
        public void Update(ApedUpdateType updateType)
        {
            // Public entry point for the event. Because OnDatabaseUpdate is protected virtual, a
            // derived class can override it to change or suppress what Update raises.
            OnDatabaseUpdate(updateType);
        }


        /// <summary>
        /// Name of the APED Database.
        /// </summary>
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                myName = value;
            }
        }


        /// <summary>
        /// User name to connect to database.
        /// </summary>
        public string UserName
        {
            get
            {
                return myUserName;
            }
            set
            {
                myUserName = value;
            }
        }


        /// <summary>
        /// Password to connect to database.
        /// </summary>
        public string Password
        {
            get
            {
                return myPassword;
            }
            set
            {
                // Stored exactly as given. No length or content check is made.
                myPassword = value;
            }
        }


        /// <summary>
        /// Local database or SQLServer indicator.
        /// </summary>
        public bool bLocalDBSQL
        {
            get
            {
                return mybLocalDBSQL;
            }
            set
            {
                // Stored only. Nothing here changes connection details when this flag flips.
                mybLocalDBSQL = value;
            }
        }


        /// <summary>
        /// Server role indicator.
        /// </summary>
        public int ServerRole
        {
            get
            {
                return myServerRole;
            }
            set
            {
                // Any int is stored, including values other than the starting 3.
                myServerRole = value;
            }
        }


        /// <summary>
        /// Database role indicator.
        /// </summary>
        public int DatabaseRole
        {
            get
            {
                return myDatabaseRole;
            }
            set
            {
                // Any int is stored. It is not checked against ServerRole.
                myDatabaseRole = value;
            }
        }


        /// <summary>
        /// Creator password to connect to database.
        /// </summary>
        public string CreatorPwd
        {
            get
            {
                return myCreatorPwd;
            }
            set
            {
                myCreatorPwd = value;
            }
        }


        /// <summary>
        /// Server name to attach a datbase.
        /// </summary>
        public string ServerName
        {
            get
            {
                return myServerName;
            }
            set
            {
                myServerName = value;
            }
        }


        /// <summary>
        /// Source Server name to the BD server.
        /// </summary>
        public string SourceServerName
        {
            get
            {
                return mySourceServerName;
            }
            set
            {
                mySourceServerName = value;
            }
        }


        /// <summary>
        /// Server type.
        /// </summary>
        public string ServerType
        {
            get
            {
                return myServerType;
            }
            set
            {
                myServerType = value;
            }
        }


        /// <summary>
        /// Apedo wrapper for Database.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return myDatabase;
            }
            set
            {
                // Replaces the database reference only. Subscribers, lists and flags stay as they
                // were, and no event is raised.
                myDatabase = value;
            }
        }


        /// <summary>
        /// Apedo wrapper for source Database.
        /// </summary>
        public object ApedSourceDatabase
        {
            get
            {
                return myApedSourceDatabase;
            }
            set
            {
                myApedSourceDatabase = value;
            }
        }


        /// <summary>
        /// Apedo wrapper for Databank.
        /// </summary>
        public IDatabank Databank
        {
            get
            {
                return myDatabank;
            }
            set
            {
                myDatabank = value;
            }
        }


        /// <summary>
        /// Databank list.
        /// </summary>
        public object Databanks
        {
            get
            {
                return myDatabanks;
            }
            set
            {
                // Replaces only this list. PureDatabanks and the other typed lists are left alone.
                myDatabanks = value;
            }
        }


        /// <summary>
        /// Pure databank list.
        /// </summary>
        public object PureDatabanks
        {
            get
            {
                return myPureDatabanks;
            }
            set
            {
                myPureDatabanks = value;
            }
        }


        /// <summary>
        /// Binary databank list.
        /// </summary>
        public object BinaryDatabanks
        {
            get
            {
                return myBinaryDatabanks;
            }
            set
            {
                myBinaryDatabanks = value;
            }
        }


        /// <summary>
        /// Pair databank list.
        /// </summary>
        public object PairDatabanks
        {
            get
            {
                return myPairDatabanks;
            }
            set
            {
                myPairDatabanks = value;
            }
        }


        /// <summary>
        /// Ternary databank list.
        /// </summary>
        public object TernaryDatabanks
        {
            get
            {
                return myTernaryDatabanks;
            }
            set
            {
                myTernaryDatabanks = value;
            }
        }


        /// <summary>
        /// Reactions databank list.
        /// </summary>
        public object ReactionDatabanks
        {
            get
            {
                return myReactionDatabanks;
            }
            set
            {
                myReactionDatabanks = value;
            }
        }


        /// <summary>
        /// Found compounds.
        /// </summary>
        public object FoundCompounds
        {
            get
            {
                return myFoundCompounds;
            }
            set
            {
                myFoundCompounds = value;
            }
        }


        /// <summary>
        /// Range of numeric compound IDs.
        /// </summary>
        public int CompoundIds
        {
            get
            {
                return myCompoundIds;
            }
            set
            {
                // Stored as given. Nothing checks it against the size of Compounds.
                myCompoundIds = value;
            }
        }


        /// <summary>
        /// Compound list.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// Compound name list.
        /// </summary>
        public object CompoundNames
        {
            get
            {
                return myCompoundNames;
            }
            set
            {
                myCompoundNames = value;
            }
        }


        /// <summary>
        /// Apedo compoundAlias list.
        /// </summary>
        public object CompoundAlias
        {
            get
            {
                return myCompoundAlias;
            }
            set
            {
                myCompoundAlias = value;
            }
        }


        /// <summary>
        /// Identifier list.
        /// </summary>
        public object Identifiers
        {
            get
            {
                return myIdentifiers;
            }
            set
            {
                myIdentifiers = value;
            }
        }


        /// <summary>
        /// Properties and parameters list.
        /// </summary>
        public object PropertiesAndParameters
        {
            get
            {
                return myPropertiesAndParameters;
            }
            set
            {
                myPropertiesAndParameters = value;
            }
        }


        /// <summary>
        /// Pure property name list.
        /// </summary>
        public object UnaryPropertyNameList
        {
            get
            {
                return myUnaryPropertyNameList;
            }
            set
            {
                myUnaryPropertyNameList = value;
            }
        }


        /// <summary>
        /// Binary parameter name list.
        /// </summary>
        public object BinaryParameterNameList
        {
            get
            {
                return myBinaryParameterNameList;
            }
            set
            {
                myBinaryParameterNameList = value;
            }
        }


        /// <summary>
        /// Ternary parameter name list.
        /// </summary>
        public object TernaryParameterNameList
        {
            get
            {
                return myTernaryParameterNameList;
            }
            set
            {
                myTernaryParameterNameList = value;
            }
        }


        /// <summary>
        /// Pair parameter name list.
        /// </summary>
        public object PairParameterNameList
        {
            get
            {
                return myPairParameterNameList;
            }
            set
            {
                myPairParameterNameList = value;
            }
        }


        /// <summary>
        /// Property units.
        /// </summary>
        public object PropertyUnitsList
        {
            get
            {
                return myPropertyUnitsList;
            }
            set
            {
                myPropertyUnitsList = value;
            }
        }


        /// <summary>
        /// Property unit rows.
        /// </summary>
        public object PropertyUnitRows
        {
            get
            {
                return myPropertyUnitRows;
            }
            set
            {
                myPropertyUnitRows = value;
            }
        }
        

        /// <summary>
        /// Apedo Databank list.
        /// </summary>
        public object ApedDatabanks
        {
            get
            {
                return myApedDatabanks;
            }
            set
            {
                myApedDatabanks = value;
            }
        }



        /// <summary>
        /// Apedo object list.
        /// </summary>
        public object ApedNodes
        {
            get
            {
                return myApedNodes;
            }
            set
            {
                myApedNodes = value;
            }
        }


        /// <summary>
        /// All property list.
        /// </summary>
        public object AllProperties
        {
            get
            {
                return myAllProperties;
            }
            set
            {
                myAllProperties = value;
            }
        }


        /// <summary>
        /// Text data type property  list.
        /// </summary>
        public object TextProperties
        {
            get
            {
                return myTextProperties;
            }
            set
            {
                myTextProperties = value;
            }
        }


        /// <summary>
        /// Text List data type property  list.
        /// </summary>
        public object TextListProperties
        {
            get
            {
                return myTextListProperties;
            }
            set
            {
                myTextListProperties = value;
            }
        }


        /// <summary>
        /// Global data type property  list.
        /// </summary>
        public object GlobalProperties
        {
            get
            {
                return myGlobalProperties;
            }
            set
            {
                myGlobalProperties = value;
            }
        }


        /// <summary>
        /// Unary data type property  list.
        /// </summary>
        public object UnaryProperties
        {
            get
            {
                return myUnaryProperties;
            }
            set
            {
                myUnaryProperties = value;
            }
        }


        /// <summary>
        /// Binary data type property  list.
        /// </summary>
        public object BinaryParameters
        {
            get
            {
                return myBinaryParameters;
            }
            set
            {
                myBinaryParameters = value;
            }
        }


        /// <summary>
        /// Ternary data type property  list.
        /// </summary>
        public object TernaryParameters
        {
            get
            {
                return myTernaryParameters;
            }
            set
            {
                myTernaryParameters = value;
            }
        }


        /// <summary>
        /// Pair data type property  list.
        /// </summary>
        public object PairParameters
        {
            get
            {
                return myPairParameters;
            }
            set
            {
                myPairParameters = value;
            }
        }


        /// <summary>
        /// Changed properties list.
        /// </summary>
        public object AllChangedProperties
        {
            get
            {
                return myAllChangedProperties;
            }
            set
            {
                myAllChangedProperties = value;
            }
        }


        /// <summary>
        /// Changed reactions list.
        /// </summary>
        public object AllChangedReactions
        {
            get
            {
                return myAllChangedReactions;
            }
            set
            {
                myAllChangedReactions = value;
            }
        }


        /// <summary>
        /// Indicator to enable commit changes to the APED Database.
        /// </summary>
        public bool bAllChangedProperties
        {
            get
            {
                return mybAllChangedProperties;
            }
            set
            {
                // Only stores the flag. Setting it commits nothing and raises no event, so callers
                // that want handlers told must call Update themselves.
                mybAllChangedProperties = value;
            }
        }


        /// <summary>
        /// Edited pure properties list.
        /// </summary>
        public object EditedPureProperties
        {
            get
            {
                return myEditedPureProperties;
            }
            set
            {
                myEditedPureProperties = value;
            }
        }


        /// <summary>
        /// Edited binary parameters list.
        /// </summary>
        public object EditedBinaryParameters
        {
            get
            {
                return myEditedBinaryParameters;
            }
            set
            {
                myEditedBinaryParameters = value;
            }
        }


        /// <summary>
        /// Edited pair parameters list.
        /// </summary>
        public object EditedPairParameters
        {
            get
            {
                return myEditedPairParameters;
            }
            set
            {
                myEditedPairParameters = value;
            }
        }


        /// <summary>
        /// Edited ternary parameters list.
        /// </summary>
        public object EditedTernaryParameters
        {
            get
            {
                return myEditedTernaryParameters;
            }
            set
            {
                myEditedTernaryParameters = value;
            }
        }


        /// <summary>
        /// Text changed indicator.
        /// </summary>
        public bool bTextProperties
        {
            get
            {
                return mybTextProperties;
            }
            set
            {
                mybTextProperties = value;
            }
        }


        /// <summary>
        /// Text list changed indicator.
        /// </summary>
        public bool bTextListProperties
        {
            get
            {
                return mybTextListProperties;
            }
            set
            {
                mybTextListProperties = value;
            }
        }


        /// <summary>
        /// Pure properties changed indicator.
        /// </summary>
        public bool bUnaryProperties
        {
            get
            {
                return mybUnaryProperties;
            }
            set
            {
                mybUnaryProperties = value;
            }
        }


        /// <summary>
        /// Binary parameters changed indicator.
        /// </summary>
        public bool bBinaryParameters
        {
            get
            {
                return mybBinaryParameters;
            }
            set
            {
                mybBinaryParameters = value;
            }
        }


        /// <summary>
        /// Ternary parameters changed indicator.
        /// </summary>
        public bool bTernaryParameters
        {
            get
            {
                return mybTernaryParameters;
            }
            set
            {
                mybTernaryParameters = value;
            }
        }


        /// <summary>
        /// Pair parameters changed indicator.
        /// </summary>
        public bool bPairParameters
        {
            get
            {
                return mybPairParameters;
            }
            set
            {
                mybPairParameters = value;
            }
        }


        /// <summary>
        /// Reaction parameters changed indicator.
        /// </summary>
        public bool bReactionsParameters
        {
            get
            {
                return mybReactionsParameters;
            }
            set
            {
                mybReactionsParameters = value;
            }
        }


        /// <summary>
        /// Apedo Wrappers for new databank list.
        /// </summary>
        public object NewDatabanks
        {
            get
            {
                return myNewDatabanks;
            }
            set
            {
                myNewDatabanks = value;
            }
        }


        /// <summary>
        /// Apedo Wrappers for new compound list.
        /// </summary>
        public object NewCompounds
        {
            get
            {
                return myNewCompounds;
            }
            set
            {
                myNewCompounds = value;
            }
        }


        /// <summary>
        /// All Databank names.
        /// </summary>
        public object AllDatabankNames
        {
            get
            {
                return myAllDatabankNames;
            }
            set
            {
                myAllDatabankNames = value;
            }
        }


        /// <summary>
        /// Source Database.
        /// </summary>
        public IDatabase SourceDatabase
        {
            get
            {
                return mySourceDatabase;
            }
            set
            {
                // Independent of ApedSourceDatabase. Both may hold different objects at the same
                // time.
                mySourceDatabase = value;
            }
        }


        /// <summary>
        /// Source Databank.
        /// </summary>
        public IDatabank SourceDatabank
        {
            get
            {
                return mySourceDatabank;
            }
            set
            {
                mySourceDatabank = value;
            }
        }


        /// <summary>
        /// Selected databank list.
        /// </summary>
        public object SelectedDatabanks
        {
            get
            {
                return mySelectedDatabanks;
            }
            set
            {
                mySelectedDatabanks = value;
            }
        }


        /// <summary>
        /// Selected compound list.
        /// </summary>
        public object SelectedCompounds
        {
            get
            {
                return mySelectedCompounds;
            }
            set
            {
                mySelectedCompounds = value;
            }
        }


        /// <summary>
        /// Identifier boolean.
        /// </summary>
        public bool bIdentifier
        {
            get
            {
                return mybIdentifier;
            }
            set
            {
                mybIdentifier = value;
            }
        }


        /// <summary>
        /// Property boolean.
        /// </summary>
        public bool bProperty
        {
            get
            {
                return mybProperty;
            }
            set
            {
                mybProperty = value;
            }
        }


        /// <summary>
        /// Creation object list.
        /// </summary>
        public object Creations
        {
            get
            {
                return myCreations;
            }
            set
            {
                myCreations = value;
            }
        }


        /// <summary>
        /// New compounds indicator.
        /// </summary>
        public bool bNewCompounds
        {
            get
            {
                return mybNewCompounds;
            }
            set
            {
                mybNewCompounds = value;
            }
        }


        /// <summary>
        /// Selected property objects.
        /// </summary>
        public object SelectedProperties
        {
            get
            {
                return mySelectedProperties;
            }
            set
            {
                mySelectedProperties = value;
            }
        }


        /// <summary>
        /// Target Databank wrapper name.
        /// </summary>
        public string TargetDatabankName
        {
            get
            {
                return myTargetDatabankName;
            }
            set
            {
                // Changing the name does not look up or replace TargetDatabank.
                myTargetDatabankName = value;
            }
        }


        /// <summary>
        /// Target Databank wrapper.
        /// </summary>
        public IDatabank TargetDatabank
        {
            get
            {
                return myTargetDatabank;
            }
            set
            {
                // Changing the reference does not update TargetDatabankName.
                myTargetDatabank = value;
            }
        }


        /// <summary>
        /// Identifiers indicator.
        /// </summary>
        public bool bIdentifiers
        {
            get
            {
                return mybIdentifiers;
            }
            set
            {
                mybIdentifiers = value;
            }
        }


        /// <summary>
        /// Setup indicator.
        /// </summary>
        public bool bSetup
        {
            get
            {
                return mybSetup;
            }
            set
            {
                mybSetup = value;
            }
        }


        /// <summary>
        /// Globals indicator.
        /// </summary>
        public bool bGlobals
        {
            get
            {
                return mybGlobals;
            }
            set
            {
                // Setting it false turns off only this flag. The other flags that start true are
                // unaffected.
                mybGlobals = value;
            }
        }


        /// <summary>
        /// Propeties indicator.
        /// </summary>
        public bool bProperties
        {
            get
            {
                return mybProperties;
            }
            set
            {
                mybProperties = value;
            }
        }


        /// <summary>
        /// Compounds indicator.
        /// </summary>
        public bool bCompounds
        {
            get
            {
                return mybCompounds;
            }
            set
            {
                mybCompounds = value;
            }
        }


        /// <summary>
        /// Databanks indicator.
        /// </summary>
        public bool bDatabanks
        {
            get
            {
                return mybDatabanks;
            }
            set
            {
                mybDatabanks = value;
            }
        }


        /// <summary>
        /// Property values indicator.
        /// </summary>
        public bool bPropertyValues
        {
            get
            {
                return mybPropertyValues;
            }
            set
            {
                mybPropertyValues = value;
            }
        }


        /// <summary>
        /// Global values indicator.
        /// </summary>
        public bool bGlobalValues
        {
            get
            {
                return mybGlobalValues;
            }
            set
            {
                mybGlobalValues = value;
            }
        }


        /// <summary>
        /// Change indicator.
        /// </summary>
        public bool bChange
        {
            get
            {
                return mybChange;
            }
            set
            {
                // Stored only. No event is raised when the flag changes.
                mybChange = value;
            }
        }


        /// <summary>
        /// Global property value object list.
        /// </summary>
        public object GlobalPropertyValues
        {
            get
            {
                return myGlobalPropertyValues;
            }
            set
            {
                myGlobalPropertyValues = value;
            }
        }


        /// <summary>
        /// Property value object list.
        /// </summary>
        public object PropertyValues
        {
            get
            {
                return myPropertyValues;
            }
            set
            {
                myPropertyValues = value;
            }
        }


        /// <summary>
        /// Pure property value object list.
        /// </summary>
        public object PurePropertyValues
        {
            get
            {
                return myPurePropertyValues;
            }
            set
            {
                myPurePropertyValues = value;
            }
        }


        /// <summary>
        /// Pure property units list.
        /// </summary>
        public object PurePropertyUnits
        {
            get
            {
                return myPurePropertyUnits;
            }
            set
            {
                myPurePropertyUnits = value;
            }
        }


        /// <summary>
        /// Citation list.
        /// </summary>
        public object AllCitations
        {
            get
            {
                return myAllCitations;
            }
            set
            {
                myAllCitations= value;
            }
        }


        /// <summary>
        /// Abort indicator to abort change.
        /// </summary>
        public bool bAbort
        {
            get
            {
                return mybAbort;
            }
            set
            {
                // Storing true cancels nothing in this class. Only code that reads bAbort decides
                // what to do with it.
                mybAbort = value;
            }
        }


        /// <summary>
        /// View editing indicator.
        /// </summary>
        public bool bView
        {
            get
            {
                return mybView;
            }
            set
            {
                mybView = value;
            }
        }


        /// <summary>
        /// All compound objects list.
        /// </summary>
        public object AllCompounds
        {
            get
            {
                return myAllCompounds;
            }
            set
            {
                myAllCompounds= value;
            }
        }


        /// <summary>
        /// Molecular weight indicator.
        /// </summary>
        public bool bMW
        {
            get
            {
                return mybMW;
            }
            set
            {
                mybMW = value;
            }
        }


        /// <summary>
        /// Boiling point indicator.
        /// </summary>
        public bool bTB
        {
            get
            {
                return mybTB;
            }
            set
            {
                mybTB = value;
            }
        }


        /// <summary>
        /// Molecular weight and boiling point indicator.
        /// </summary>
        public bool bMWTB
        {
            get
            {
                return mybMWTB;
            }
            set
            {
                // Independent of bMW and bTB. Setting those two does not change it.
                mybMWTB = value;
            }
        }


        /// <summary>
        /// Data version string.
        /// </summary>
        public string DataVersion
        {
            get
            {
                return myDataVersion;
            }
            set
            {
                // Any string is accepted as given.
                myDataVersion = value;
            }
        }
        #endregion


    } // End of Apedo Database class.


    /// <summary>
    /// Apedo Databank class.
    /// </summary>
    public class ApedDatabank : IApedDatabank
    {            
        #region Declarations.
        /// <summary>
        /// Apedo database object.
        /// </summary>
        private IDatabase myDatabase;

        /// <summary>
        /// Starts empty. Renaming this object does not touch the referenced databank.
        /// </summary>
        private string myName = "";

        /// <summary>
        /// Null until assigned. Setting Name does not change this reference.
        /// </summary>
        private IDatabank myDatabank;

        /// <summary>
        /// Starts at 0 and is not computed from the compound list.
        /// </summary>
        private int myCompoundIds;

        /// <summary>
        /// Untyped and null until assigned. CompoundNames and CompoundAlias are stored separately
        /// and are not derived from it.
        /// </summary>
        private object myCompounds;

        private object myCompoundNames;

        private object myCompoundAlias;

        /// <summary>
        /// Independent of the unary, binary, ternary and pair lists below. Storing one does not
        /// update the others.
        /// </summary>
        private object myAllProperties;

        private object myUnaryProperties;

        private object myBinaryParameters;

        private object myTernaryParameters;

        private object myPairParameters;

        /// <summary>
        /// Every bool flag in this class has no initializer and starts false, including
        /// mybCompounds and mybPropertyValues, which start true in ApedDatabase.
        /// </summary>
        private bool mybUnary;

        private bool mybBinary;

        private bool mybTernary;

        private bool mybPair;

        private bool mybReaction;

        /// <summary>
        /// Separate from mybBinaryDatabank, and nothing stops both from being true at once.
        /// </summary>
        private bool mybPureDatabank;

        private bool mybBinaryDatabank;

        /// <summary>
        /// Starts false. The class itself never reads it.
        /// </summary>
        private bool mybShow;

        private bool mybProperty;

        private bool mybSetup;

        private bool mybCompounds;

        private bool mybPropertyValues;

        private bool mybChange;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myPropertyValues;
        #endregion


        #region Constructor.
        /// <summary>
        /// Leaves the name empty, the compound count at 0, references and lists null, and every
        /// flag false.
        /// </summary>
        public ApedDatabank()
        {
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Databank name.
        /// </summary>
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                // Stored as given. Nothing checks whether the name clashes with another databank.
                myName = value;
            }
        }
        

        /// <summary>
        /// Apedo database object.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return myDatabase;
            }
            set
            {
                // Replaces the database reference only. The old database is not notified.
                myDatabase = value;
            }
        }


        /// <summary>
        /// Apedo wrapper for Databank.
        /// </summary>
        public IDatabank Databank
        {
            get
            {
                return myDatabank;
            }
            set
            {
                myDatabank = value;
            }
        }


        /// <summary>
        /// Range of numeric compound IDs.
        /// </summary>
        public int CompoundIds
        {
            get
            {
                return myCompoundIds;
            }
            set
            {
                myCompoundIds = value;
            }
        }


        /// <summary>
        /// Compound list.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// Compound name list.
        /// </summary>
        public object CompoundNames
        {
            get
            {
                return myCompoundNames;
            }
            set
            {
                myCompoundNames = value;
            }
        }


        /// <summary>
        /// Apedo compoundAlias list.
        /// </summary>
        public object CompoundAlias
        {
            get
            {
                return myCompoundAlias;
            }
            set
            {
                myCompoundAlias = value;
            }
        }


        /// <summary>
        /// All property list.
        /// </summary>
        public object AllProperties
        {
            get
            {
                return myAllProperties;
            }
            set
            {
                myAllProperties = value;
            }
        }


        /// <summary>
        /// Pure data type property  list.
        /// </summary>
        public object UnaryProperties
        {
            get
            {
                return myUnaryProperties;
            }
            set
            {
                myUnaryProperties = value;
            }
        }


        /// <summary>
        /// Binary data type property  list.
        /// </summary>
        public object BinaryParameters
        {
            get
            {
                return myBinaryParameters;
            }
            set
            {
                myBinaryParameters = value;
            }
        }


        /// <summary>
        /// Ternary data type property  list.
        /// </summary>
        public object TernaryParameters
        {
            get
            {
                return myTernaryParameters;
            }
            set
            {
                myTernaryParameters = value;
            }
        }


        /// <summary>
        /// Pair data type property  list.
        /// </summary>
        public object PairParameters
        {
            get
            {
                return myPairParameters;
            }
            set
            {
                myPairParameters = value;
            }
        }


        /// <summary>
        /// Pure properties indicator.
        /// </summary>
        public bool bUnary
        {
            get
            {
                return mybUnary;
            }
            set
            {
                // Only stores the flag. The lists above are not cleared or filled by it.
                mybUnary = value;
            }
        }


        /// <summary>
        /// Binary parameters indicator.
        /// </summary>
        public bool bBinary
        {
            get
            {
                return mybBinary;
            }
            set
            {
                mybBinary = value;
            }
        }


        /// <summary>
        /// Ternary parameters indicator.
        /// </summary>
        public bool bTernary
        {
            get
            {
                return mybTernary;
            }
            set
            {
                mybTernary = value;
            }
        }


        /// <summary>
        /// Pair parameters indicator.
        /// </summary>
        public bool bPair
        {
            get
            {
                return mybPair;
            }
            set
            {
                mybPair = value;
            }
        }


        /// <summary>
        /// Reactions indicator.
        /// </summary>
        public bool bReaction
        {
            get
            {
                return mybReaction;
            }
            set
            {
                mybReaction = value;
            }
        }


        /// <summary>
        /// Pure databank indicator.
        /// </summary>
        public bool bPureDatabank
        {
            get
            {
                return mybPureDatabank;
            }
            set
            {
                mybPureDatabank = value;
            }
        }


        /// <summary>
        /// Binary databank indicator.
        /// </summary>
        public bool bBinaryDatabank
        {
            get
            {
                return mybBinaryDatabank;
            }
            set
            {
                // Setting this leaves bPureDatabank as it was.
                mybBinaryDatabank = value;
            }
        }


        /// <summary>
        /// Show databank indicator.
        /// </summary>
        public bool bShow
        {
            get
            {
                return mybShow;
            }
            set
            {
                mybShow = value;
            }
        }


        /// <summary>
        /// Property indicator.
        /// </summary>
        public bool bProperty
        {
            get
            {
                return mybProperty;
            }
            set
            {
                mybProperty = value;
            }
        }


        /// <summary>
        /// Setup indicator.
        /// </summary>
        public bool bSetup
        {
            get
            {
                return mybSetup;
            }
            set
            {
                mybSetup = value;
            }
        }


        /// <summary>
        /// Compounds indicator.
        /// </summary>
        public bool bCompounds
        {
            get
            {
                return mybCompounds;
            }
            set
            {
                mybCompounds = value;
            }
        }


        /// <summary>
        /// Property values indicator.
        /// </summary>
        public bool bPropertyValues
        {
            get
            {
                return mybPropertyValues;
            }
            set
            {
                mybPropertyValues = value;
            }
        }


        /// <summary>
        /// Change indicator.
        /// </summary>
        public bool bChange
        {
            get
            {
                return mybChange;
            }
            set
            {
                // Stored only. No event is raised, unlike ApedDatabase, which can notify handlers
                // through Update.
                mybChange = value;
            }
        }


        /// <summary>
        /// Property value object list.
        /// </summary>
        public object PropertyValues
        {
            get
            {
                return myPropertyValues;
            }
            set
            {
                myPropertyValues = value;
            }
        }
                
        #endregion
    } // End of Apedo Databank.

    /// <summary>
    /// Apedo New Databank class.
    /// </summary>
    public class ApedNewDatabank : IApedNewDatabank
    {            
        #region Declarations.
        /// <summary>
        /// Name and description start empty when the parameterless constructor is used.
        /// </summary>
        private string myName = "";

        private string myDescription = "";

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myDataTypes;

        /// <summary>
        /// Untyped and null until assigned.
        /// </summary>
        private object myCompounds;

        /// <summary>
        /// Kept apart from myTargetDatabank. Nothing copies one into the other.
        /// </summary>
        private IDatabank myDatabank;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IDatabase myDatabase;

        /// <summary>
        /// Typed as object, while myTargetDatabank is an IDatabank, so reading it back needs a cast
        /// to whatever type was stored.
        /// </summary>
        private object mySourceDatabank;

        /// <summary>
        /// Starts false and becomes true only when a caller sets bSuccess.
        /// </summary>
        private bool mybSuccess;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IDatabank myTargetDatabank;

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool mybOverwritten;
        #endregion


        #region Constructor.
        /// <summary>
        /// Keeps name and description as empty strings and leaves everything else at its default.
        /// </summary>
        public ApedNewDatabank()
        {
        }
        

        /// <summary>
        /// Assigns both arguments as given. A null argument replaces the empty-string default with
        /// null, and no other field is set.
        /// </summary>
        public ApedNewDatabank(string name, string description)
        {
            myName = name;
            myDescription = description;
        }
        #endregion
        

        #region Public interface.
        /// <summary>
        /// Databank name.
        /// </summary>
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                // Stored as given. Nothing here checks it against existing databank names.
                myName = value;
            }
        }


        /// <summary>
        /// Databank description.
        /// </summary>
        public string Description
        {
            get
            {
                return myDescription;
            }
            set
            {
                myDescription = value;
            }
        }


        /// <summary>
        /// Data Type object list to update.
        /// </summary>
        public object DataTypes
        {
            get
            {
                return myDataTypes;
            }
            set
            {
                myDataTypes = value;
            }
        }


        /// <summary>
        /// Compounds object list to update.
        /// </summary>
        public object Compounds
        {
            get
            {
                return myCompounds;
            }
            set
            {
                myCompounds = value;
            }
        }


        /// <summary>
        /// New IDatabank wrapper object.
        /// </summary>
        public IDatabank Databank
        {
            get
            {
                return myDatabank;
            }
            set
            {
                myDatabank = value;
            }
        }


        /// <summary>
        /// New IDatabase wrapper object.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return myDatabase;
            }
            set
            {
                myDatabase = value;
            }
        }


        /// <summary>
        /// The existing IDatabank obect.
        /// </summary>
        public object SourceDatabank
        {
            get
            {
                return mySourceDatabank;
            }
            set
            {
                mySourceDatabank = value;
            }
        }


        /// <summary>
        /// Success completing the databank function.
        /// </summary>
        public bool bSuccess
        {
            get
            {
                return mybSuccess;
            }
            set
            {
                // Stored only. Nothing in this class reads it to decide anything.
                mybSuccess = value;
            }
        }


        /// <summary>
        /// The new IDatabank obect.
        /// </summary>
        public IDatabank TargetDatabank
        {
            get
            {
                return myTargetDatabank;
            }
            set
            {
                myTargetDatabank = value;
            }
        }


        /// <summary>
        /// Over written the old databank by a new one with the same name.
        /// </summary>
        public bool bOverwritten
        {
            get
            {
                return mybOverwritten;
            }
            set
            {
                // Independent of bSuccess. Either flag can be set without the other.
                mybOverwritten = value;
            }
        }
        #endregion
        
    } // End of ApedNewDatabank.
        
    #endregion
    
}
