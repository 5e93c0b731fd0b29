/*
 * Shows a summary of pending edits and, when OK is pressed, writes them to the underlying database
 * through the managers the database supplies. SubmitAll works through the APED database's pending
 * property changes in key order. Each change goes to a DealWith method chosen by change type,
 * identifier flag, the property name "STRUCTURE", the global flag and the interaction type. A
 * successful write then refreshes the APED database's cached property lists and sets its dirty
 * flags. After the properties, pending reactions are replaced by a delete followed by an add. Once
 * submission ends, OnSubmitOKClicked raises SubmitOKClicked and asks the global data manager to
 * refresh its tree nodes, using the compound renames and the databank flag gathered along the way.
 * The my* manager and scratch fields are shared by every DealWith method, so the methods are meant
 * to run one at a time from the SubmitAll loop.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Dialog holding the submit tab control, two warning labels and the OK and Cancel buttons. The
	/// writes made by this class start from buttonOK_Click, and the form closes itself when they
	/// end.
	/// </summary>
	public class ApedSubmitForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Collects renames of the NAME and ALIAS identifiers, keyed by identifier name plus new
		/// value. A second rename with the same key is dropped. OnSubmitOKClicked hands the list to
		/// the data manager only when it is not empty.
		/// </summary>
		private SortedList myChangedCompounds = new SortedList();
		/// <summary>
		/// When DealWithPropertyValue writes a value array with more than one element, each element
		/// equal to MMISS is replaced by DMISS first.
		/// </summary>
		private double MMISS = -1e35;
		private double DMISS = 1e35;
        
		private System.Windows.Forms.Label labelSubmitWarning;
		private System.Windows.Forms.Label labelOKWarning;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;

		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The APED-side view of the database: pending change lists, cached property lists,
		/// citations and the dirty flags that the Update* methods set.
		/// </summary>
		private IDatabase myDatabase;
		/// <summary>
		/// Set from ApedDatabanks when that is not null; DealWithPropertyValue marks the entry
		/// whose name matches a changed value's databank.
		/// </summary>
		private IApedDatabase myApedDatabase;
		private ArrayList    myApedDatabanks;
		/// <summary>
		/// The managers are taken from the database in the constructor. Each one stays null when
		/// the database does not implement the matching ISupports interface.
		/// </summary>
		private ICompoundManager	myCompoundManager;
		private IPropertyManager	myPropertyManager;
		private IPropertyValueManager	myPropertyValueManager;
		private ICitationManager	myCitationManager;
		private IMolDataManager		myMolDataManager;
		/// <summary>
		/// Citation cache keyed by citation key, shared with myApedDatabase.AllCitations. It is
		/// reloaded after any citation is added or updated, so later changes in the same submission
		/// find the new keys.
		/// </summary>
		private SortedList	myAllCitations;
		/// <summary>
		/// Set whenever a property value is handled or a reaction is deleted or added. When set,
		/// OnSubmitOKClicked also refreshes the databanks node.
		/// </summary>
		private bool	mybDatabanks;
		private IReactionManager myReactionManager;
		/// <summary>
		/// Read by buttonOK_Click after a failed submission. It tells how many leading reaction
		/// entries to drop from the pending list, because those were already written.
		/// </summary>
		private int myReactionsSubmitted;
		/// <summary>
		/// Scratch fields overwritten by each DealWith call. They carry the object being written
		/// into the manager call and on into the Update* cache methods.
		/// </summary>
		private IIdentifier myIdentifier;
		private IIdentifierValue myIdentifierValue;
		private ICompound myCompound;
		private IProperty myProperty;
		private IPropertyValue	myPropertyValue;

		/// <summary>
		/// Created in InitializeComponent. It receives the database only through SetDatabase in the
		/// two-argument constructor.
		/// </summary>
		public ApedSubmitTabCtl apedSubmitTabCtl1;

		/// <summary>
		/// Raised by OnSubmitOKClicked with null event arguments, after OK whether or not the
		/// submission finished.
		/// </summary>
		public event ApedClickEventHandler SubmitOKClicked;
        
		/// <summary>
		/// Builds the controls only. The database, the APED database and every manager stay null,
		/// and the tab control is given no database.
		/// </summary>
		public ApedSubmitForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gathers the managers and the citation cache before building the controls, then hands
		/// both databases to the tab control.
		/// </summary>
		public ApedSubmitForm(IDatabase database, IApedDatabase apedDatabase)
		{
			myChangedCompounds = new SortedList();
			MMISS = -1e35;
			DMISS = 1e35;
			myDatabase = database;
			myApedDatabase = apedDatabase;
			// The cast requires an ArrayList. When ApedDatabanks is null, myApedDatabanks stays
			// null and the databank marking in DealWithPropertyValue is skipped.
			if (myApedDatabase.ApedDatabanks != null) myApedDatabanks = (ArrayList)myApedDatabase.ApedDatabanks;
			if (myCompoundManager == null) 
			{
				ISupportsCompounds obj1 = myDatabase as ISupportsCompounds;
				if (obj1 != null) myCompoundManager = obj1.CompoundManager;
			}
			if (myPropertyManager == null) 
			{
				ISupportsProperties obj1 = myDatabase as ISupportsProperties;
				if (obj1 != null) myPropertyManager = obj1.PropertyManager;
			}
			if (myPropertyValueManager == null) 
			{
				ISupportsPropertyValues obj1 = myDatabase as ISupportsPropertyValues;
				if (obj1 != null) myPropertyValueManager = obj1.PropertyValueManager;
			}
			if (myCitationManager == null) 
			{
				ISupportsCitations obj1 = myDatabase as ISupportsCitations;
				if (obj1 != null)
				{
					myCitationManager = obj1.CitationManager;
					// Reuses a citation list already cached on the APED database. Otherwise the
					// full list is loaded once and stored back, so other users of the APED
					// database share it. If the load leaves the list null, AllCitations is left
					// null.
					if (myApedDatabase.AllCitations == null)
					{
						myCitationManager.GetAllCitations(ref myAllCitations);
						if (myAllCitations != null) myApedDatabase.AllCitations = myAllCitations;
                    }
					else myAllCitations = (SortedList)myApedDatabase.AllCitations;
				}
			}
			if (myMolDataManager == null)
			{
				ISupportsMolData obj1 = myDatabase as ISupportsMolData;
				if (obj1 != null) myMolDataManager = obj1.MolDataManager;
			}
			if (myReactionManager == null) 
			{
				ISupportsReactions obj1 = myDatabase as ISupportsReactions;
				if (obj1 != null) myReactionManager = obj1.ReactionManager;
			}
			// Must run before the next two lines, because it creates labelSubmitWarning and
			// apedSubmitTabCtl1.
			InitializeComponent();
			labelSubmitWarning.Visible = false;
			apedSubmitTabCtl1.SetDatabase(database, apedDatabase);
		}

		/// <summary>
		/// Disposes the designer component container when called from Dispose, then lets the base
		/// form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout code. Besides placing the controls, it wires the OK and Cancel buttons
		/// and the form's Load, Paint, Click, Closing and Resize events to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedSubmitForm));
			this.labelSubmitWarning = new System.Windows.Forms.Label();
			this.labelOKWarning = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.apedSubmitTabCtl1 = new BelneLia.APED.Controls.ApedSubmitTabCtl();
			this.SuspendLayout();
			// 
			// labelSubmitWarning
			// 
			this.labelSubmitWarning.ForeColor = System.Drawing.Color.Red;
			this.labelSubmitWarning.Location = new System.Drawing.Point(10, 0);
			this.labelSubmitWarning.Name = "labelSubmitWarning";
			this.labelSubmitWarning.Size = new System.Drawing.Size(787, 17);
			this.labelSubmitWarning.TabIndex = 0;
			this.labelSubmitWarning.Text = "Warning: Submitted changes will go to the pending changes table.  Changes will no" +
				"t show up on the form until they are approved.";
			// 
			// labelOKWarning
			// 
			this.labelOKWarning.ForeColor = System.Drawing.Color.Red;
			this.labelOKWarning.Location = new System.Drawing.Point(230, 383);
			this.labelOKWarning.Name = "labelOKWarning";
			this.labelOKWarning.Size = new System.Drawing.Size(298, 18);
			this.labelOKWarning.TabIndex = 2;
			this.labelOKWarning.Text = "Are you sure you want to submit these changes?";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.Location = new System.Drawing.Point(537, 352);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(105, 25);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AutoSize = true;
			this.buttonOK.Location = new System.Drawing.Point(420, 352);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(105, 25);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// apedSubmitTabCtl1
			// 
			this.apedSubmitTabCtl1.Location = new System.Drawing.Point(10, 17);
			this.apedSubmitTabCtl1.Name = "apedSubmitTabCtl1";
			this.apedSubmitTabCtl1.Size = new System.Drawing.Size(632, 328);
			this.apedSubmitTabCtl1.TabIndex = 5;
			// 
			// ApedSubmitForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(650, 383);
			this.Controls.Add(this.apedSubmitTabCtl1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelOKWarning);
			this.Controls.Add(this.labelSubmitWarning);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApedSubmitForm";
			this.Text = "Summary of Changes";
			this.Load += new System.EventHandler(this.ApedSubmitForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedSubmitForm_Paint);
			this.Click += new System.EventHandler(this.ApedSubmitForm_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedSubmitForm_Closing);
			this.Resize += new System.EventHandler(this.ApedSubmitForm_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void ApedSubmitForm_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Repaints the form once more as it closes; the close is never cancelled here.
		/// </summary>
		private void ApedSubmitForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Refresh();
		}

		private void ApedSubmitForm_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedSubmitForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void ApedSubmitForm_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// These tab handlers have empty bodies, like the form Click, Load, Paint and Resize
		/// handlers above.
		/// </summary>
		private void tabControlSubmit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tabControlSubmit_TabIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tabControlSubmit_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPageGeneral_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPagePure_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPageBinary_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPageTernary_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPagePair_Click(object sender, System.EventArgs e)
		{
		}



		/// <summary>
		/// Runs the whole submission, reports any exception that escapes it, then notifies
		/// listeners, trims or clears the pending lists and closes the form.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Becomes true only when SubmitAll returns without throwing. A change that fails
			// inside a DealWith method is reported there and does not clear this flag.
			bool bSubmitted = false;
			try 
			{
				SubmitAll();
				bSubmitted = true;
			}
			catch (GatewayException ex)
			{
				// Gateway errors are shown under the "APED" caption.
				MessageBox.Show(ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				// Other errors are shown unless their message contains the disposed-object text.
				// Such errors are dropped silently.
				if (!ex.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
				}
			}
			finally
			{
				// Because this runs in finally, the other windows are notified of what was written
				// even when SubmitAll stopped partway. The change lists are cleared only when it
				// finished; otherwise only the reaction changes already written are dropped, and
				// the rest stay pending to be submitted again.
				this.OnSubmitOKClicked();
				if (bSubmitted && myApedDatabase  != null && myApedDatabase.AllChangedProperties  != null) ((SortedList)myApedDatabase.AllChangedProperties).Clear();
                if (bSubmitted && myApedDatabase != null && myApedDatabase.AllChangedReactions != null) ((SortedList)myApedDatabase.AllChangedReactions).Clear();
				else if (myApedDatabase != null && myApedDatabase.AllChangedReactions != null) for (int i = 0; i < myReactionsSubmitted; i++) ((SortedList)myApedDatabase.AllChangedReactions).RemoveAt(0);
				this.Close();
			}
		}

		/// <summary>
		/// Two phases: pending property changes first, then pending reactions. Errors caught inside
		/// the DealWith methods let the loop go on. Any exception escaping a phase ends the whole
		/// submission and goes to buttonOK_Click.
		/// </summary>
		private void SubmitAll()
		{
			SortedList mySortedList = (SortedList)myApedDatabase.AllChangedProperties;
			if (mySortedList != null && mySortedList.Count >0)
			{
				for (int i=0; i<mySortedList.Count; i++) 
				{
					// Entries are visited in key order. The list is not modified during the loop,
					// so its count stays fixed.
					IApedPropertyChange apedPropertyChange = (IApedPropertyChange)mySortedList.GetByIndex(i);
					string PropertyName = apedPropertyChange.PropertyName;
					// Entries of any other change type are skipped without being written.
					if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
					{
						IApedProperty apedProperty = (IApedProperty)apedPropertyChange.Value;
						// Property definitions split into identifiers (compound-level names) and
						// ordinary properties.
						if (apedProperty.bIdentifier) DealWithIdentifier(apedProperty, apedPropertyChange);
						else DealWithProperty(apedProperty, apedPropertyChange);
					}
					else if (apedPropertyChange.Type == ApedPropertyChangeType.Value)
					{
						IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
						// The tests run in this order, so an identifier value named STRUCTURE goes
						// to DealWithIdentifierValue. The name test is an exact, case-sensitive
						// match. Only the last branch goes to databank-bound values.
						if (apedPropertyValue.bIdentifier) DealWithIdentifierValue(apedPropertyValue, apedPropertyChange);
						else if (PropertyName == "STRUCTURE") DealWithMoleStructure(apedPropertyValue, apedPropertyChange); 
						else if (apedPropertyValue.bGlobal) DealWithGlobalPropertyValue(apedPropertyValue, apedPropertyChange); 
						else DealWithPropertyValue(apedPropertyValue, apedPropertyChange); 
					}
                }
				// Reached only when every entry was handled without an escaping exception. Until
				// then the pending list remains on the APED database.
				myApedDatabase.AllChangedProperties = null;
			}
			SortedList reactionSortedList = (SortedList)myApedDatabase.AllChangedReactions;
			IReaction reaction = null;
			ReactionObject newReactionObject = null;
			if (reactionSortedList != null && reactionSortedList.Count > 0)
			{
				for (int i = 0; i < reactionSortedList.Count; i++)
				{
					// The entries before this one are written.
					myReactionsSubmitted = i;
					// Each entry is a ReactionChangeObject; the cast throws for anything else,
					// ending the submission.
					ReactionChangeObject reactionChangeObject = (ReactionChangeObject)reactionSortedList.GetByIndex(i);
					newReactionObject = (ReactionObject)reactionChangeObject.NewReactionObject;
					// A change without a new reaction deletes the old one.
					if (newReactionObject == null)
					{
						// This delete is outside any try, unlike the one for replacements. A
						// failure here therefore stops the reaction phase.
						myReactionManager.DeleteReaction(reactionChangeObject.OldReactionObject.Name);
						mybDatabanks = true;
						continue;
					}
					// A reaction is replaced by deleting it by name and adding it again. A new
					// reaction deletes nothing, so one named like a stored reaction is refused by
					// AddReaction instead of replacing it. A failed delete is ignored so that the
					// reaction still gets added.
					// AddReaction is outside any try, so an exception there propagates to
					// buttonOK_Click and ends the loop; this entry and the later ones stay pending.
					try
					{
						if (!reactionChangeObject.IsNewReaction) myReactionManager.DeleteReaction(newReactionObject.Name);
					}
					catch
					{
					}

					// The reaction object built by the manager is returned through the ref
					// argument.
					myReactionManager.AddReaction(newReactionObject.Databank, newReactionObject.Name, newReactionObject.Type, newReactionObject.Synonyms, newReactionObject.Coefficients, newReactionObject.Exponents,
						newReactionObject.EqConsts, newReactionObject.Basis, newReactionObject.Phase, newReactionObject.EquationType, newReactionObject.SymmetricEqConsts,
						newReactionObject.SymmetricEqConstBasis, ref reaction);
					newReactionObject = (ReactionObject)reaction;
					// The change entry now holds the reaction the manager returned rather than the
					// edited copy.
					reactionChangeObject.NewReactionObject = reaction; //save new reaction in changedreactionmanager
					mybDatabanks = true;
				}
			}
		}

		

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Called from buttonOK_Click's finally block after every OK press. It invalidates caches,
		/// raises SubmitOKClicked and then asks the global data manager to refresh nodes for this
		/// database.
		/// </summary>
		private void OnSubmitOKClicked()
		{
			// When global or property definitions changed, setup is marked as not done and both
			// cached lists are dropped. Readers of the APED database then find them null.
			if (myApedDatabase.bGlobals || myApedDatabase.bProperties) 
			{
				myApedDatabase.bSetup = false;
				myApedDatabase.GlobalProperties = null;
				myApedDatabase.PropertiesAndParameters = null;
			}
			// Subscribers run before the data manager updates below.
			if (SubmitOKClicked != null) SubmitOKClicked(this, null);
			// Compound renames are passed to the data manager before the compounds node is
			// refreshed. With no renames, the manager's list is cleared to null and that node is
			// not refreshed.
			if (myChangedCompounds.Count >0)
			{
				ApedGlobal.DataManager.ChangedCompounds = myChangedCompounds;
				ApedGlobal.DataManager.Update(ApedUpdateType.CompoundsNode, myApedDatabase.Name);
			}
			else ApedGlobal.DataManager.ChangedCompounds = null;
			// The databanks node is refreshed only after a property value or reaction was handled.
			// The database node itself is refreshed on every call.
			if (mybDatabanks) ApedGlobal.DataManager.Update(ApedUpdateType.DatabanksNode, myApedDatabase.Name);
			ApedGlobal.DataManager.Update(ApedUpdateType.Node, myApedDatabase.Name);
		}

		/// <summary>
		/// Applies one identifier definition change: Add, Remove or Change. A manager error is
		/// shown with a message prefix for gateway errors and without one otherwise. The cache sync
		/// in UpdateIdentifier runs only on success.
		/// </summary>
		private void DealWithIdentifier(IApedProperty apedProperty, IApedPropertyChange apedPropertyChange)
		{
			if (apedProperty.bProperty == ApedChangeType.Add)
			{
				string name = apedProperty.Name;
				string description = "";
				if (apedProperty.Description != "") description = apedProperty.Description;
				bool allowMultiples = false;
				// The identifier allows multiple values unless exactly one element was requested.
				// Example: ElementCount 1 gives false, while 0 or 3 give true.
				if (apedProperty.ElementCount > 1 || apedProperty.ElementCount == 0) allowMultiples = true;
				myIdentifier = null;
				bool bSuccess = true;
				// Prefix used only for gateway errors; other exceptions show their bare message.
				string strErrorMessage = "Adding " + name + " as an identifier to " + myDatabase.Alias + " is failed: ";
				try
				{
					// The new identifier is returned through the shared field and then handed to
					// UpdateIdentifier.
					myCompoundManager.AddIdentifier(name, description, allowMultiples, ref myIdentifier);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if(bSuccess) UpdateIdentifier(apedProperty, myIdentifier);
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove)
			{
				// Removal uses the stored identifier object attached to the APED property, not a
				// lookup by name.
				myIdentifier = (IIdentifier)apedProperty.Property;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + myIdentifier.Name + " from " + myDatabase.Alias + " is failed: ";
				try
				{
					myCompoundManager.RemoveIdentifier(myIdentifier);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if(bSuccess) UpdateIdentifier(apedProperty, myIdentifier);
			}
			else if (apedProperty.bProperty == ApedChangeType.Change)
			{
				// Only Name and Description attributes are applied, taken from the edited APED
				// property; other attribute types are ignored. With an empty attribute list
				// nothing is written and the cache is left as it was.
				ArrayList attributeList = (ArrayList)apedPropertyChange.AttributeList;
				int ct = attributeList.Count;
				if (ct >0)
				{
					myIdentifier = (IIdentifier)apedProperty.Property;
					string name = myIdentifier.Name;
					string description = myIdentifier.Description;
                    // Multiplicity cannot be changed here and is always passed through from the
                    // stored identifier.
                    bool allowMultiples = myIdentifier.AllowMultiples;
					for (int i=0; i<ct; i++)
					{
						switch ((ApedAttributeType)attributeList[i])
						{
							case ApedAttributeType.Name:
								name = apedProperty.Name;
								break;
							case ApedAttributeType.Description:
								description = apedProperty.Description;
								break;
							default:
								break;
						}
					}
					bool bSuccess = true;
					string strErrorMessage = "Updating " + myIdentifier.Name + " to " + myDatabase.Alias + " is failed: ";
					try
					{
						// The shared field is passed by ref, so whatever the call leaves in it is
						// what UpdateIdentifier caches.
						myCompoundManager.UpdateIdentifier(ref myIdentifier, name, description, allowMultiples);
					}
					catch (GatewayException ex)
					{
						bSuccess = false;
						MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
					catch (Exception ex)
					{
						bSuccess = false;
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
						}
					}
					if (bSuccess) UpdateIdentifier(apedProperty, myIdentifier);
				}
			}
		}

		/// <summary>
		/// Applies one property definition change. Add maps the APED enums to gateway enums and
		/// creates the property. Remove deletes the stored property. Change rewrites either the
		/// definition or, for a Value attribute, the allowed values. Success routes to
		/// UpdateGlobalProperty or UpdateProperty by the global flag.
		/// </summary>
		private void DealWithProperty(IApedProperty apedProperty, IApedPropertyChange apedPropertyChange)
		{
			if (apedProperty.bProperty == ApedChangeType.Add)
			{
				bool bIsGlobal = false;
				// -1 marks "not chosen". Both branches below set a real type, so it is never
				// passed on.
				PropertyDataType dataType = (PropertyDataType)(-1);
				if (apedProperty.bGlobal) 
				{
					bIsGlobal = true;
					dataType = PropertyDataType.String;
				}
				else dataType = PropertyDataType.Primary; 
				// An APED interaction or compound type not listed in these switches is passed on
				// as the -1 placeholder.
				InteractionType interactionType = (InteractionType)(-1);
				switch (apedProperty.InteractionType)
				{
					case ApedInteractionType.Unary:
						interactionType = InteractionType.Unary;
						break;
					case ApedInteractionType.Binary:
						interactionType = InteractionType.Binary;
						break;
					case ApedInteractionType.Ternary:
						interactionType = InteractionType.Ternary;
						break;
					case ApedInteractionType.Pair:
						interactionType = InteractionType.Pair;
						break;
				}
				CompoundType compoundType = (CompoundType)(-1);
				switch (apedProperty.CompoundType)
				{
					case ApedCompoundType.Compound:
						compoundType = CompoundType.Compound;
						break;
					case ApedCompoundType.UnifacGroup:
						compoundType = CompoundType.UnifacGroup;
						break;
					case ApedCompoundType.ElectrolytePair:
						compoundType = CompoundType.ElectrolytePair;
						break;
				}
				int[] symmetryArray = (int[])apedProperty.SymmetryList;
				string[] labelArray = (string[])apedProperty.LabelList;
                IUnitRow[] uomCodeArray = (IUnitRow[])apedProperty.UnitsTypeList;
				// A global property ignores the edited lists. It gets fresh arrays of ElementCount
				// entries, every symmetry set to 2, labels and unit rows left null. Example:
				// ElementCount 3 gives symmetry {2, 2, 2}.
				if (bIsGlobal)
				{
					symmetryArray = new int[apedProperty.ElementCount];
					labelArray = new string[apedProperty.ElementCount];
                    uomCodeArray = new UnitRowObject[apedProperty.ElementCount];
					for (int i=0; i<apedProperty.ElementCount; i++) symmetryArray[i] = 2;
                }
				myProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + apedProperty.Name+ " to " + myDatabase.Alias + " is failed: ";
				try 
				{
					// Global properties are created with the String data type, all others with
					// Primary.
					myPropertyManager.AddProperty(apedProperty.Name, apedProperty.Description, bIsGlobal, dataType,
						      interactionType, compoundType, apedProperty.ElementCount, symmetryArray, labelArray, uomCodeArray, true, ref myProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					// In the Add and Remove branches every exception, including a disposed-object
					// error, is shown with the prefixed message.
					MessageBox.Show(strErrorMessage + ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
				}
				if (bSuccess) 
				{
					if (apedProperty.bGlobal) UpdateGlobalProperty(apedProperty, myProperty);
					else UpdateProperty(apedProperty, myProperty);
				}
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove)
			{
				myProperty = (IProperty)apedProperty.Property;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + myProperty.Name + " from " + myDatabase.Alias + " is failed: ";
				try 
				{
					myPropertyManager.RemoveProperty(myProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
				}
				if (bSuccess) 
				{
					if (apedProperty.bGlobal) UpdateGlobalProperty(apedProperty, myProperty);
					else UpdateProperty(apedProperty, myProperty);
				}
			}
			else if (apedProperty.bProperty == ApedChangeType.Change)
			{
				// Change starts from the stored property's current settings and overrides only the
				// attributes listed. An empty list writes nothing.
				ArrayList attributeList = (ArrayList)apedPropertyChange.AttributeList;
				int ct = attributeList.Count;
				if (ct >0)
				{
					myProperty = (IProperty)apedProperty.Property;
					bool bIsGlobal = myProperty.IsGlobal;
					PropertyDataType dataType = myProperty.DataType;
					InteractionType interactionType = myProperty.InteractionType;
					CompoundType compoundType = myProperty.CompoundType;
					int elementCount = myProperty.ElementCount;
					int[] symmetryArray = myProperty.SymmetryList;
					string[] labelArray = myProperty.LabelList;
                    IUnitRow[] uomCodeArray = myProperty.UnitsTypeList;
					string name = myProperty.Name;
					string description = myProperty.Description;
					// Set only when a Value attribute is listed and the edited property has
					// AllValues. It then decides which manager call runs below.
					ICollection acceptableValues = null;
					for (int i=0; i<ct; i++)
					{
						switch ((ApedAttributeType)attributeList[i])
						{
							case ApedAttributeType.Name:
								name = apedProperty.Name;
								break;
							case ApedAttributeType.Description:
								description = apedProperty.Description;
								break;
							case ApedAttributeType.Label:
								labelArray = (string[])apedProperty.LabelList;
								break;
							case ApedAttributeType.Units:
								uomCodeArray = (IUnitRow[])apedProperty.UnitsTypeList;
								break;
							case ApedAttributeType.Value:
								// The cast requires AllValues to be an ArrayList.
								if (apedProperty.AllValues != null) acceptableValues = (ArrayList)apedProperty.AllValues;
								break;
						}
					}
					bool bSuccess = true;
					string strErrorMessage = "Updating " + myProperty.Name + " to " + myDatabase.Alias + " is failed: ";
					try
					{
						// With new allowed values, only the enumerations are written and the cache
						// is refreshed from the manager. Name, description, label and unit edits
						// in the same change are then not written. Example: attributes [Name,
						// Value] with AllValues set run only UpdatePropertyEnumerations.
						if (acceptableValues != null) 
						{
							myPropertyManager.UpdatePropertyEnumerations(myProperty, acceptableValues);
							// Runs inside the try, so a failure while reading the enumerations
							// back is reported like a failed update.
							UpdateGlobalPropertyValue(apedProperty, myProperty);
						}
						else 
						{
							myPropertyManager.UpdateProperty(ref myProperty, name, description, bIsGlobal, dataType,
								 interactionType, compoundType, elementCount, symmetryArray, labelArray, uomCodeArray);
						}
					}
					catch (GatewayException ex)
					{
						bSuccess = false;
						MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
					catch (Exception ex)
					{
						bSuccess = false;
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
						}
					}
					// On a successful enumeration update, this also runs after
					// UpdateGlobalPropertyValue has already refreshed the cache.
					if (bSuccess)
					{
						if (apedProperty.bGlobal) UpdateGlobalProperty(apedProperty, myProperty);
						else UpdateProperty(apedProperty, myProperty);
					}
				}
			}
		}

		/// <summary>
		/// Applies one identifier value change for a single compound and records NAME and ALIAS
		/// renames for the compound tree refresh. Every success sets bGlobalValues on the APED
		/// database.
		/// </summary>
		private void DealWithIdentifierValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			// The Compounds value is taken as a single ICompound; the cast throws for anything
			// else.
			myCompound = (ICompound)apedPropertyValue.Compounds;
			if (apedPropertyValue.bPropertyValue == ApedChangeType.Add)
			{
				myIdentifier = null;
				IApedProperty apedProperty = apedPropertyValue.ApedProperty;
				if (apedProperty.Property == null) 
				{
					// A new identifier definition is looked up by name. The lookup is outside the
					// try, so a failure there stops the whole submission.
					myCompoundManager.GetIdentifier(apedProperty.Name, ref myIdentifier);
				}
				else myIdentifier = (IIdentifier)apedProperty.Property;
				string[] valueArray = (string[])apedPropertyValue.Value;
				// The first element is read before the add, so the value array must hold at least
				// one element. It is also the value recorded as the compound's new name.
				string theName = valueArray[0];
				myIdentifierValue = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + myIdentifier.Name + " to " + myCompound.Compound1Name + " is failed: ";
                try
				{
					myCompoundManager.AddIdentifierValue(myCompound, myIdentifier, valueArray, ref myIdentifierValue);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) 
				{
					myApedDatabase.bGlobalValues = true;
					// Only a NAME value is recorded on Add, never ALIAS. Example: a new name "X"
					// gives the key "NAMEX".
					if (myIdentifier.Name == "NAME")
					{
						IApedChangedCompound apedChangedCompound = new ApedChangedCompound();
						apedChangedCompound.Key = myIdentifier.Name + theName;
						apedChangedCompound.Identifier = myIdentifier;
						apedChangedCompound.NewValue = theName;
						apedChangedCompound.DatabaseName = myApedDatabase.Name;
						if (!myChangedCompounds.ContainsKey(apedChangedCompound.Key)) myChangedCompounds.Add(apedChangedCompound.Key, apedChangedCompound);
                    }
				}
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Remove)
			{
				// Removal works on the stored identifier value object; no rename is recorded.
				myIdentifierValue = (IIdentifierValue)apedPropertyValue.PropertyValue;
				myIdentifier = myIdentifierValue.Identifier;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + myIdentifier.Name + " from " + myCompound.Compound1Name + " is failed: ";
                try 
				{
					myCompoundManager.RemoveIdentifierValue(myIdentifierValue);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Change)
			{
				myIdentifierValue = (IIdentifierValue)apedPropertyValue.PropertyValue;
				// The stored values are read before the update so that their first element can be
				// recorded as the old value.
				string[] identifierValues = myIdentifierValue.ValueList;
				myIdentifier = myIdentifierValue.Identifier;
				string[] strArray = (string[])apedPropertyValue.Value;
				bool bSuccess = true;
				string strErrorMessage = "Updating " + myIdentifier.Name + " for " + myCompound.Compound1Name + " is failed: ";
					try
					{
						myCompoundManager.UpdateIdentifierValue(ref myIdentifierValue, strArray);
					}
					catch (GatewayException ex)
					{
						bSuccess = false;
						MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
					catch (Exception ex)
					{
						bSuccess = false;
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
						}
					}
				if (bSuccess) 
				{
					myApedDatabase.bGlobalValues = true;
					// Here both NAME and ALIAS changes are recorded, keyed by identifier name plus
					// the new first value.
					if (myIdentifier.Name == "NAME" || myIdentifier.Name == "ALIAS")
					{
						IApedChangedCompound apedChangedCompound = new ApedChangedCompound();
						apedChangedCompound.Key = myIdentifier.Name + strArray[0];
						apedChangedCompound.Identifier = myIdentifier;
						apedChangedCompound.OldValue = identifierValues[0];
						apedChangedCompound.NewValue = strArray[0];
						apedChangedCompound.DatabaseName = myApedDatabase.Name;
						if (!myChangedCompounds.ContainsKey(apedChangedCompound.Key)) myChangedCompounds.Add(apedChangedCompound.Key, apedChangedCompound);
                    }
				}
			}
		}

		/// <summary>
		/// Writes a molecular structure for one compound, addressed by its name and the identifier
		/// the compound carries. Add and Change are handled. A Remove change, or a Change with the
		/// remove step failing, sets no flag.
		/// </summary>
		private void DealWithMoleStructure(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			// The compound's own identifier decides which name kind, NAME or ALIAS, the structure
			// is stored under.
			myCompound = (ICompound)apedPropertyValue.Compounds;
			myIdentifier = myCompound.Identifier;
			string compoundName = myCompound.Compound1Name;
			if (apedPropertyValue.bPropertyValue == ApedChangeType.Add)
			{
				string mole = apedPropertyValue.Value.ToString();
				bool bSuccess = true;
				string strErrorMessage = "Adding mole structure to " + compoundName + " is failed: ";
				try
				{
					// For an identifier other than NAME or ALIAS no call is made. The change still
					// counts as successful and sets bGlobalValues.
					if (myIdentifier.Name == "NAME") 
					{
						myMolDataManager.AddStructureByName(compoundName, "NAME", mole, 1);
					}
					else if (myIdentifier.Name == "ALIAS") 
					{
						myMolDataManager.AddStructureByName(compoundName, "ALIAS", mole, 1);
					}
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Change)
			{
				// The old structure text is read but the delete below goes by compound name only.
				string oldMole = apedPropertyValue.PropertyValue.ToString();
				string newMole = apedPropertyValue.Value.ToString();
				bool bSuccess = true;
				string strErrorMessage = "Changing mole structure for " + compoundName + " is failed: ";
				try
				{
					// Delete runs first so the add does not meet an existing structure. If the add
					// then throws, the compound is left without a structure. Both calls use the
					// compound's own identifier.
					myMolDataManager.DeleteStructureByName(compoundName, myIdentifier.Name, 1);
					myMolDataManager.AddStructureByName(compoundName, myIdentifier.Name, newMole, 1);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
		}

		/// <summary>
		/// Applies one global (databank-free) property value change. Unlike the other DealWith
		/// methods, it branches on the change entry's ChangeType rather than the value's own change
		/// flag. Each success sets bGlobalValues.
		/// </summary>
		private void DealWithGlobalPropertyValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			myCompound = (ICompound)apedPropertyValue.Compounds;
			if (apedPropertyChange.ChangeType == ApedChangeType.Add)
			{
				IApedProperty apedProperty = apedPropertyValue.ApedProperty;
				myProperty = (IProperty)apedProperty.Property;
				myPropertyValue = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + myProperty.Name + " to " + myCompound.Compound1Name + " is failed: ";
				try
				{
					// No databank is passed and no uncertainty, source, citation or note; only the
					// compound, property and value are written.
					myPropertyValueManager.AddPropertyValue(null, myCompound, myProperty, apedPropertyValue.Value,
						null, null, null, null, null, ref myPropertyValue);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
			else if (apedPropertyChange.ChangeType == ApedChangeType.Remove)
			{
				myPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
				myProperty = myPropertyValue.Property;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + myProperty.Name + " from " + myCompound.Compound1Name + " is failed: ";
				try
				{
					myPropertyValueManager.RemovePropertyValue(myPropertyValue);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
			else if (apedPropertyChange.ChangeType == ApedChangeType.Change)
			{
				myPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
				myProperty = myPropertyValue.Property;
				bool bSuccess = true;
				string strErrorMessage = "Updating " + myProperty.Name + " for " + myCompound.Compound1Name + " is failed: ";
				try
				{
					// Only the value is passed; the other metadata arguments are null.
					myPropertyValueManager.UpdatePropertyValue(ref myPropertyValue,
						false, apedPropertyValue.Value, null, null, null, null, null);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bGlobalValues = true;
			}
		}

		/// <summary>
		/// Prepares one databank-bound property value: marks its databank as changed, resolves its
		/// citation, replaces MMISS markers, then sends it to the unary, binary or pair writer.
		/// Afterwards the sundry-data databank entries are brought up to date.
		/// </summary>
		private void DealWithPropertyValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			// Any databank-bound value change triggers the databanks node refresh, whether or not
			// the write below succeeds.
			if (!mybDatabanks) mybDatabanks = true;
			IDatabank myDatabank = apedPropertyValue.Databank;
			
			// The databank is matched to the APED databank list by name; every entry with that
			// name is marked changed.
			if (myApedDatabanks != null && myDatabank != null)
			{
				foreach (IApedDatabank apedDatabank in myApedDatabanks)
				{
					if (myDatabank.Name == apedDatabank.Name) apedDatabank.bChange = true;
                }
			}

			// Three citation cases. A cached key is updated only if some field differs. A key
			// missing from a non-empty cache is added. An empty or null cache always leads to an
			// add. Each added or updated citation triggers a reload of the cache.
			if (apedPropertyValue.bCitation == ApedChangeType.Add || apedPropertyValue.bCitation == ApedChangeType.Change)
			{
				IApedCitation apedCitation = (IApedCitation)apedPropertyValue.Citation;
				ICitation myCitation = null;
				string theCitKey = apedCitation.Key;
                bool bFlag = false;
				if (myAllCitations != null && myAllCitations.Count > 0)
				{
					if(myAllCitations.ContainsKey(theCitKey))
					{
						myCitation = (ICitation)myAllCitations[theCitKey];
						// Compares the descriptive fields only, not the key. The stored citation
						// keeps its own name when updated.
						if (IsAnyFieldChange(myCitation, apedCitation))
						{
							bool bSuccess = true;
							string strErrorMessage = "Updating the citation, " + myCitation.Name + " to " + myDatabase.Alias + " is failed: ";
							try
							{
								myCitationManager.UpdateCitation(ref myCitation, myCitation.Name, apedCitation.Title, apedCitation.Pages, apedCitation.Journal,
									apedCitation.Date, apedCitation.Book, apedCitation.Volume, apedCitation.Publisher, apedCitation.Notes, apedCitation.Authors);
							}
							catch (GatewayException ex)
							{
								bSuccess = false;
								MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							}
							catch (Exception ex)
							{
								bSuccess = false;
								if (!ex.Message.Contains("Cannot access a disposed object"))
								{
									MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
								}
							}
							if (bSuccess) bFlag = true;
						}
						// The value now points at the stored citation object, whether or not the
						// update was needed or succeeded.
						apedPropertyValue.Citation = myCitation;
					}
					else
					{
						// When the add fails, the value's citation is cleared, so the value is
						// still written, without a citation.
						bool bSuccess = true;
						string strErrorMessage = "Adding a citation to " + myDatabase.Alias + " is failed: ";
						try
						{
							myCitationManager.AddCitation(apedCitation.Key, apedCitation.Title, apedCitation.Pages, apedCitation.Journal, apedCitation.Date,
								apedCitation.Book, apedCitation.Volume, apedCitation.Publisher, apedCitation.Notes, apedCitation.Authors, ref myCitation);
						}
						catch (GatewayException ex)
						{
							bSuccess = false;
							MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
						catch (Exception ex)
						{
							bSuccess = false;
							if (!ex.Message.Contains("Cannot access a disposed object"))
							{
								MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
							}
						}
						if (bSuccess) 
						{
							apedPropertyValue.Citation = myCitation;
							bFlag = true;
						}
						else apedPropertyValue.Citation = null;
					}
				}
				else
				{
					// Same add as the branch above, reached when the cache is null or empty.
					bool bSuccess = true;
					string strErrorMessage = "Adding a citation to " + myDatabase.Alias + " is failed: ";
					try
					{
						myCitationManager.AddCitation(apedCitation.Key, apedCitation.Title, apedCitation.Pages, apedCitation.Journal, apedCitation.Date,
							apedCitation.Book, apedCitation.Volume, apedCitation.Publisher, apedCitation.Notes, apedCitation.Authors, ref myCitation);
					}
					catch (GatewayException ex)
					{
						bSuccess = false;
						MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
					catch (Exception ex)
					{
						bSuccess = false;
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
						}
					}
					if (bSuccess) 
					{
						apedPropertyValue.Citation = myCitation;
						bFlag = true;
					}
					else apedPropertyValue.Citation = null;
				}
				if (bFlag)
				{
					// Outside any try, so a failed reload stops the whole submission.
					myCitationManager.GetAllCitations(ref myAllCitations);
					myApedDatabase.AllCitations = myAllCitations;
                }			
			}

			if (apedPropertyValue.bValue == ApedChangeType.Add || apedPropertyValue.bValue == ApedChangeType.Change)
			{
				// The cast requires a double array whenever the value is added or changed.
				double[] doubleArray = (double[])apedPropertyValue.Value;
				// Single-element arrays are left as they are. Example: {1.0, MMISS, 3.0} becomes
				// {1.0, DMISS, 3.0}, while {MMISS} stays unchanged.
				if (doubleArray.Length >1)
				{
					bool bFlag = false;
					for (int i=0; i < doubleArray.Length; i++)
					{
						if (doubleArray[i] == MMISS) 
						{
							doubleArray[i] = DMISS;
							bFlag = true;
						}
					}
					// The array is changed in place; storing it back only happens after a
					// replacement.
					if (bFlag) apedPropertyValue.Value = doubleArray;
                }
			}

			IApedProperty apedProperty = apedPropertyValue.ApedProperty;
			// Ternary values fall through without any write or sundry-data update. Interaction
			// types not listed are skipped the same way.
			switch (apedProperty.InteractionType)
			{
				case ApedInteractionType.Unary:
					DealWithUnaryPropertyValue(apedPropertyValue, apedPropertyChange);
					// The sundry-data entry is kept in step even when the write above failed.
					UpdatePureDatabankInfo(myDatabank);
					break;
				case ApedInteractionType.Binary:
					DealWithBinaryPropertyValue(apedPropertyValue, apedPropertyChange);
					// Binary and pair parameters are recorded with "ALL" for both model names. For
					// a Change, the entry is rewritten unchanged or created if missing.
					UpdateInteractionParameterDatabankInfo((IProperty)apedProperty.Property, myDatabank, "ALL", "ALL", apedPropertyChange.ChangeType);
					break;
				case ApedInteractionType.Pair:
					DealWithPairPropertyValue(apedPropertyValue, apedPropertyChange);
					UpdateInteractionParameterDatabankInfo((IProperty)apedProperty.Property, myDatabank, "ALL", "ALL", apedPropertyChange.ChangeType);
					break;
				case ApedInteractionType.Ternary:
					break;
			}
		}

		// Keeps an entry in the sundry data for each databank holding pure property values
		private void UpdatePureDatabankInfo(IDatabank DBank)
		{
			// Any exception, including a failed cast of the stored item, is swallowed by the empty
			// catch below.
			try
			{
				bool addEntry = false;
				PureDatabankInfoObject uInfo;
				ISundryDataManager SDManager = ((ISupportsSundryData)myDatabase).SundryDataManager;
				// Determine if an entry in the sundry data already exists for this databank
				string strKey = PureDatabankInfoObject.GetSundryDataTableEntryName(DBank.Name); 
				IDatabaseObject dbObj = SDManager.GetItem(strKey);
				// An existing entry is only ever deleted here, never rewritten. When no entry
				// exists, one is created, even if the value change was a removal.
				if (dbObj != null)
				{
					uInfo = (PureDatabankInfoObject)dbObj;
					
					// If there are no more pure property values in this databank remove the entry from the sundry data
					if (!myPropertyValueManager.CheckDatabankHasPurePropertyValues(DBank))
					{
						SDManager.DeleteItem(strKey);
					}					
				}
				else  // Add new entry
				{
					// The new entry takes the databank name for its type, display name and the
					// other name fields. It takes the description for its prompt, or the name when
					// the description is null.
					uInfo = new PureDatabankInfoObject(DBank.Name);
					uInfo.DatabankType = DBank.Name;
					uInfo.DisplayNameMM = DBank.Name;
					uInfo.Password = DBank.Name;
					uInfo.Product = "";
					if (DBank.Description != null)
						uInfo.PromptMM = DBank.Description;
					else
						uInfo.PromptMM = DBank.Name;

					SDManager.UpdateItem(uInfo);
				}
			}
			catch {} // Unable to update sundry data					 
		}

		// Keeps the list of interaction parameters per databank in the sundry data
		private void UpdateInteractionParameterDatabankInfo(IProperty property, IDatabank DBank, string EosModel, string GammaModel, ApedChangeType addOrRemove)
		{
			// Exceptions are swallowed by the empty catch below, so a failure here never reaches
			// the user.
			try
			{
				InteractionParameterDatabankInformationObject iInfo;
				ArrayList paramList;

				ISundryDataManager SDManager = ((ISupportsSundryData)myDatabase).SundryDataManager;

				// Determine if an entry in the sundry data already exists for this databank
				string key = DBank.Name; 
				IDatabaseObject dbObj = SDManager.GetItem(key);

				if (dbObj != null)
				{
					iInfo = (InteractionParameterDatabankInformationObject)dbObj;
					paramList = iInfo.ParameterInfoList;
				}
				else
				{
					// A new information object is built when the databank has no entry; it is only
					// saved if the write below runs.
					iInfo = new InteractionParameterDatabankInformationObject(key, null);
					paramList = iInfo.ParameterInfoList;
				}

				// Starts true, so the write below is skipped only for an Add whose parameter is
				// already listed. Removals and Change calls always write the entry.
				bool dataChanged = true;

				InteractionParameterDatabankInformationObject.GammaModelParameterInformation paramInfo = new InteractionParameterDatabankInformationObject.GammaModelParameterInformation();
				paramInfo.ParameterName = property.Name;
				paramInfo.VaporModelName = EosModel;
				paramInfo.GammaModelName = GammaModel;

				if (addOrRemove == ApedChangeType.Add)
				{
					// If the parameter is not in the list, add it
					for (int i=0;i<paramList.Count;i++)
					{
						// Names are compared without regard to case. Example: "Abc" and "ABC"
						// count as the same parameter, so no second entry is added.
						if (((InteractionParameterDatabankInformationObject.GammaModelParameterInformation)paramList[i]).ParameterName.ToLowerInvariant().CompareTo(property.Name.ToLowerInvariant())==0) 
						{
							dataChanged = false;
							break;
						}
					}
					if (dataChanged) paramList.Add(paramInfo);
				}
				else if (addOrRemove == ApedChangeType.Remove)
				{
					// If there are no more property values for this interaction parameter and databank, then remove the entry from the parameter information list
					if (!myPropertyValueManager.CheckDatabankHasPropertyValues(property, DBank)) 
					{
						dataChanged = true;
						// The entry to drop is given as the freshly built paramInfo, not as an
						// element found in the list.
						paramList.Remove(paramInfo);
                    }
				}

				// Update entry in sundrydata if necessary
				if (dataChanged) SDManager.UpdateItem(iInfo);
			}
			catch {} // Unable to update sundry data
		}
		/// <summary>
		/// Writes one pure-component property value for a single compound in its databank. Add
		/// takes all metadata from the edited value. Remove deletes the stored value. Change merges
		/// edited fields with stored ones. Every success sets bPropertyValues.
		/// </summary>
		private void DealWithUnaryPropertyValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			IDatabank theDatabank = apedPropertyValue.Databank;
            ICompound theCompound = (ICompound)apedPropertyValue.Compounds;
			IApedProperty apedProperty = apedPropertyValue.ApedProperty;
			if (apedPropertyValue.bPropertyValue == ApedChangeType.Add)
			{
				IProperty property = null;
				// A newly defined property is looked up by name outside the try, so a failed
				// lookup stops the whole submission.
				if (apedProperty.Property == null) myPropertyManager.GetProperty(apedProperty.Name, out property);
				else property = (IProperty)apedProperty.Property;
				double[] doubleArray = (double[])apedPropertyValue.Value;
				object values = doubleArray;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				// Each optional field is passed as its string form when present and as null
				// otherwise. The history is gathered but not passed to the add.
				if (apedPropertyValue.Uncertainty != null) uncertainty = apedPropertyValue.Uncertainty.ToString();
				if (apedPropertyValue.UncertaintySource != null) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				if (apedPropertyValue.DataSourceType != null) datasource = apedPropertyValue.DataSourceType.ToString();
				if (apedPropertyValue.Citation != null) citation = (ICitation)apedPropertyValue.Citation;
				if (apedPropertyValue.Note != null) note = apedPropertyValue.Note.ToString();
				if (apedPropertyValue.History != null) history = apedPropertyValue.History.ToString();
				IPropertyValue theProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + property.Name + " for " + theCompound.Compound1Name + " in " + theDatabank.Name + " is failed: ";
				try
				{
					myPropertyValueManager.AddPropertyValue(theDatabank, theCompound, property, values, uncertainty, uncertaintysource, datasource,
						citation, note, ref theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Remove)
			{
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + apedProperty.Name + " for " + theCompound.Compound1Name + " from " + theDatabank.Name + " is failed: ";
				try
				{
					myPropertyValueManager.RemovePropertyValue(theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Change)
			{
				// Change: each field is chosen by its own change flag. Change or Add take the
				// edited value. NoChange keeps the stored value when it is non-empty. Any other
				// flag passes null.
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				myProperty = theProperty.Property;
				double[] doubleArray = null;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				// The edited value array is used only when the value flag is Change. Any other
				// flag, Add included, resends the stored array.
				if (apedPropertyValue.bValue == ApedChangeType.Change) doubleArray = (double[])apedPropertyValue.Value;
				else doubleArray = (double[])theProperty.Value;
				object values = doubleArray;
				if (apedPropertyValue.bUncertainty == ApedChangeType.Change ||
					apedPropertyValue.bUncertainty == ApedChangeType.Add) uncertainty = apedPropertyValue.Uncertainty.ToString();
				else if (apedPropertyValue.bUncertainty == ApedChangeType.NoChange)
				{
					if (theProperty.Uncertainty != null && theProperty.Uncertainty != "")
						uncertainty = theProperty.Uncertainty.ToString();
				}
				if (apedPropertyValue.bUncertaintySource == ApedChangeType.Change ||
					apedPropertyValue.bUncertaintySource == ApedChangeType.Add) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				else if (apedPropertyValue.bUncertaintySource == ApedChangeType.NoChange)
				{
					if (theProperty.UncertaintySource != null && theProperty.UncertaintySource != "")
						uncertaintysource = theProperty.UncertaintySource.ToString();
				}
				if (apedPropertyValue.bDataSourceType == ApedChangeType.Change ||
					apedPropertyValue.bDataSourceType == ApedChangeType.Add) datasource = apedPropertyValue.DataSourceType.ToString();
				else if (apedPropertyValue.bDataSourceType == ApedChangeType.NoChange)
				{
					if (theProperty.DataSourceType != null && theProperty.DataSourceType != "")
						datasource = theProperty.DataSourceType.ToString();
				}
				if (apedPropertyValue.bCitation == ApedChangeType.Change ||
					apedPropertyValue.bCitation == ApedChangeType.Add) citation = (ICitation)apedPropertyValue.Citation;
				else if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
				{
					// With NoChange the stored citation is passed on, even when it is null.
					citation = theProperty.Citation;
				}
				if (apedPropertyValue.bNote == ApedChangeType.Change || 
					apedPropertyValue.bNote == ApedChangeType.Add) note = apedPropertyValue.Note.ToString();
				else if (apedPropertyValue.bNote == ApedChangeType.NoChange)
				{
					if (theProperty.Notes != null && theProperty.Notes != "")
						note = theProperty.Notes.ToString();
				}
				if (apedPropertyValue.bHistory == ApedChangeType.Change || 
					apedPropertyValue.bHistory == ApedChangeType.Add) history = apedPropertyValue.History.ToString();
				IPropertyValue NewProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Updating " + apedProperty.Name + " for " + theCompound.Compound1Name + " in " + theDatabank.Name + " is failed: ";
				try
				{
					// The stored value object is updated in place through the ref argument; the
					// literal true is passed as the first flag.
					myPropertyValueManager.UpdatePropertyValue(ref theProperty, true,
						values, uncertainty, uncertaintysource, datasource,
						citation, note);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
		}
		/// <summary>
		/// Writes one binary interaction value for a compound pair. The pair is addressed by the
		/// two compound names under the NAME identifier rather than by compound objects. It follows
		/// the same Add, Remove and Change rules as DealWithUnaryPropertyValue.
		/// </summary>
		private void DealWithBinaryPropertyValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			IDatabank theDatabank = apedPropertyValue.Databank;
			IApedCompound theApedCompound = apedPropertyValue.ApedCompound;
			IApedProperty apedProperty = apedPropertyValue.ApedProperty;
			if (apedPropertyValue.bPropertyValue == ApedChangeType.Add)
			{
				IProperty property = null;
				if (apedProperty.Property == null) myPropertyManager.GetProperty(apedProperty.Name, out property);
				else property = (IProperty)apedProperty.Property;
				double[] doubleArray = (double[])apedPropertyValue.Value;
				object values = doubleArray;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				if (apedPropertyValue.Uncertainty != null) uncertainty = apedPropertyValue.Uncertainty.ToString();
				if (apedPropertyValue.UncertaintySource != null) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				if (apedPropertyValue.DataSourceType != null) datasource = apedPropertyValue.DataSourceType.ToString();
				if (apedPropertyValue.Citation != null) citation = (ICitation)apedPropertyValue.Citation;
				if (apedPropertyValue.Note != null) note = apedPropertyValue.Note.ToString();
				if (apedPropertyValue.History != null) history = apedPropertyValue.History.ToString();
				IPropertyValue theProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + property.Name + " for " + theApedCompound.Compound1Name + "/" + theApedCompound.Compound2Name +
					" in " + theDatabank.Name + " is failed: ";
				try
				{
					// Both compounds are looked up by name, so the names must be unique under the
					// NAME identifier.
					myPropertyValueManager.AddBinaryPropertyValue(theDatabank, theApedCompound.Compound1Name, theApedCompound.Compound2Name, "NAME", property.Name,
						values, uncertainty, uncertaintysource, datasource, citation, note, ref theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Remove)
			{
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + apedProperty.Name + " for " + theApedCompound.Compound1Name + "/" +
					theApedCompound.Compound2Name + " from " + theDatabank.Name + " is failed: ";
				try
				{
					myPropertyValueManager.RemovePropertyValue(theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Change)
			{
				// Change uses the same per-field selection as the unary writer.
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				myProperty = theProperty.Property;
				double[] doubleArray = null;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				if (apedPropertyValue.bValue == ApedChangeType.Change) doubleArray = (double[])apedPropertyValue.Value;
				else doubleArray = (double[])theProperty.Value;
				object values = doubleArray;
				if (apedPropertyValue.bUncertainty == ApedChangeType.Change ||
					apedPropertyValue.bUncertainty == ApedChangeType.Add) uncertainty = apedPropertyValue.Uncertainty.ToString();
				else if (apedPropertyValue.bUncertainty == ApedChangeType.NoChange)
				{
					if (theProperty.Uncertainty != null && theProperty.Uncertainty != "")
						uncertainty = theProperty.Uncertainty.ToString();
				}
				if (apedPropertyValue.bUncertaintySource == ApedChangeType.Change ||
					apedPropertyValue.bUncertaintySource == ApedChangeType.Add) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				else if (apedPropertyValue.bUncertaintySource == ApedChangeType.NoChange)
				{
					if (theProperty.UncertaintySource != null && theProperty.UncertaintySource != "")
						uncertaintysource = theProperty.UncertaintySource.ToString();
				}
				if (apedPropertyValue.bDataSourceType == ApedChangeType.Change ||
					apedPropertyValue.bDataSourceType == ApedChangeType.Add) datasource = apedPropertyValue.DataSourceType.ToString();
				else if (apedPropertyValue.bDataSourceType == ApedChangeType.NoChange)
				{
					if (theProperty.DataSourceType != null && theProperty.DataSourceType != "")
						datasource = theProperty.DataSourceType.ToString();
				}
				if (apedPropertyValue.bCitation == ApedChangeType.Change ||
					apedPropertyValue.bCitation == ApedChangeType.Add) citation = (ICitation)apedPropertyValue.Citation;
				else if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
				{
					citation = theProperty.Citation;
				}
				if (apedPropertyValue.bNote == ApedChangeType.Change || 
					apedPropertyValue.bNote == ApedChangeType.Add) note = apedPropertyValue.Note.ToString();
				else if (apedPropertyValue.bNote == ApedChangeType.NoChange)
				{
					if (theProperty.Notes != null && theProperty.Notes != "")
						note = theProperty.Notes.ToString();
				}
				if (apedPropertyValue.bHistory == ApedChangeType.Change || 
					apedPropertyValue.bHistory == ApedChangeType.Add) history = apedPropertyValue.History.ToString();
				IPropertyValue NewProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Updating " + apedProperty.Name + " for " + theApedCompound.Compound1Name 
					+ "/" + theApedCompound.Compound2Name + " in " + theDatabank.Name + " is failed: ";
				try
				{
					// The update addresses the value by databank, names and property name. The
					// result is returned in NewProperty, and the stored object passed in is not
					// modified.
					myPropertyValueManager.UpdateBinaryPropertyValue(theDatabank, theApedCompound.Compound1Name, theApedCompound.Compound2Name, "NAME", apedProperty.Name, true,
						values, uncertainty, uncertaintysource, datasource, citation, note, ref NewProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
		}
		/// <summary>
		/// Writes one pair interaction value. Before Add and Change, any compound of the
		/// ElectrolytePair type has its name split into a type and an alias. A successful Add also
		/// sets the global compounds flag.
		/// </summary>
		private void DealWithPairPropertyValue(IApedPropertyValue apedPropertyValue, IApedPropertyChange apedPropertyChange)
		{
			IDatabank theDatabank = apedPropertyValue.Databank;
			IApedCompound theApedCompound = apedPropertyValue.ApedCompound;
            IApedProperty apedProperty = apedPropertyValue.ApedProperty;
			if (apedPropertyValue.bPropertyValue == ApedChangeType.Add)
			{
				IProperty property = null;
				if (apedProperty.Property == null) myPropertyManager.GetProperty(apedProperty.Name, out property);
				else property = (IProperty)apedProperty.Property;
				double[] doubleArray = (double[])apedPropertyValue.Value;
				object values = doubleArray;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				if (apedPropertyValue.Uncertainty != null) uncertainty = apedPropertyValue.Uncertainty.ToString();
				if (apedPropertyValue.UncertaintySource != null) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				if (apedPropertyValue.DataSourceType != null) datasource = apedPropertyValue.DataSourceType.ToString();
				if (apedPropertyValue.Citation != null) citation = (ICitation)apedPropertyValue.Citation;
				if (apedPropertyValue.Note != null) note = apedPropertyValue.Note.ToString();
				if (apedPropertyValue.History != null) history = apedPropertyValue.History.ToString();
				IPropertyValue theProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Adding " + property.Name + " for " + theApedCompound.Compound1Name + "/" 
					+ theApedCompound.Compound2Name + " in " + theDatabank.Name + " is failed: ";
				// Ordinary compounds are passed with their full name as the type and an empty
				// alias.
				ICompound theICompound1 = theApedCompound.Compound1;
				ICompound theICompound2 = theApedCompound.Compound2;
				string type1 = theICompound1.Compound1Name;
				string alias1 = "";
				string type2 = theICompound2.Compound1Name;
				string alias2 = "";
				// The trimmed name is split at its first space. Example: "AB CD EF" gives type
				// "AB" and alias "CD EF". After Trim the first character is not a space, so p
				// stays 0 only when there is no space. In that case the whole name stays the type
				// and the alias stays empty.
				if (theICompound1.CompoundType == CompoundType.ElectrolytePair)
				{
					string name = theICompound1.Compound1Name.Trim();
					char[] chArray = name.ToCharArray();
					int p = 0;
					for ( int j=0; j<chArray.Length; j++)
					{
						if (chArray[j] == ' ') {p = j; break;}
					}
					if (p>0) 
					{
						type1 = name.Substring(0, p);
						alias1 = name.Substring(p + 1, name.Length -p -1);
					}
				}
				if (theICompound2.CompoundType == CompoundType.ElectrolytePair)
				{
					string name = theICompound2.Compound1Name.Trim();
					char[] chArray = name.ToCharArray();
					int p = 0;
					for ( int j=0; j<chArray.Length; j++)
					{
						if (chArray[j] == ' ') {p = j; break;}
					}
					if (p>0) 
					{
						type2 = name.Substring(0, p);
						alias2 = name.Substring(p + 1, name.Length -p -1);
					}
				}
				try
				{
					myPropertyValueManager.AddPairPropertyValue(theDatabank, type1, alias1, type2, alias2, "NAME", 
						property.Name, values, uncertainty, uncertaintysource, datasource, citation, note, ref theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess)
				{
                    // Only a pair Add raises the global compounds flag; Remove and Change do not.
                    ApedGlobal.bCompounds = true;
					myApedDatabase.bPropertyValues = true;
				}				
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Remove)
			{
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				bool bSuccess = true;
				string strErrorMessage = "Removing " + apedProperty.Name + " for " + theApedCompound.Compound1Name + "/" +
					theApedCompound.Compound2Name + " from " + theDatabank.Name + " is failed: ";
				try
				{
					myPropertyValueManager.RemovePropertyValue(theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
			else if (apedPropertyValue.bPropertyValue == ApedChangeType.Change)
			{
				IPropertyValue theProperty = (IPropertyValue)apedPropertyValue.PropertyValue;
				myProperty = theProperty.Property;
				double[] doubleArray = null;
				string uncertainty = null;
				string uncertaintysource = null;
				string datasource = null;
				ICitation citation = null;
				string note = null;
				string history = null;
				if (apedPropertyValue.bValue == ApedChangeType.Change) doubleArray = (double[])apedPropertyValue.Value;
				else doubleArray = (double[])theProperty.Value;
				object values = doubleArray;
				if (apedPropertyValue.bUncertainty == ApedChangeType.Change ||
					apedPropertyValue.bUncertainty == ApedChangeType.Add) uncertainty = apedPropertyValue.Uncertainty.ToString();
				else if (apedPropertyValue.bUncertainty == ApedChangeType.NoChange)
				{
					if (theProperty.Uncertainty != null && theProperty.Uncertainty != "")
						uncertainty = theProperty.Uncertainty.ToString();
				}
				if (apedPropertyValue.bUncertaintySource == ApedChangeType.Change ||
					apedPropertyValue.bUncertaintySource == ApedChangeType.Add) uncertaintysource = apedPropertyValue.UncertaintySource.ToString();
				else if (apedPropertyValue.bUncertaintySource == ApedChangeType.NoChange)
				{
					if (theProperty.UncertaintySource != null && theProperty.UncertaintySource != "")
						uncertaintysource = theProperty.UncertaintySource.ToString();
				}
				if (apedPropertyValue.bDataSourceType == ApedChangeType.Change ||
					apedPropertyValue.bDataSourceType == ApedChangeType.Add) datasource = apedPropertyValue.DataSourceType.ToString();
				else if (apedPropertyValue.bDataSourceType == ApedChangeType.NoChange)
				{
					if (theProperty.DataSourceType != null && theProperty.DataSourceType != "")
						datasource = theProperty.DataSourceType.ToString();
				}
				if (apedPropertyValue.bCitation == ApedChangeType.Change ||
					apedPropertyValue.bCitation == ApedChangeType.Add) citation = (ICitation)apedPropertyValue.Citation;
				else if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
				{
					citation = theProperty.Citation;
				}
				if (apedPropertyValue.bNote == ApedChangeType.Change || 
					apedPropertyValue.bNote == ApedChangeType.Add) note = apedPropertyValue.Note.ToString();
				else if (apedPropertyValue.bNote == ApedChangeType.NoChange)
				{
					if (theProperty.Notes != null && theProperty.Notes != "")
						note = theProperty.Notes.ToString();
				}
				if (apedPropertyValue.bHistory == ApedChangeType.Change || 
					apedPropertyValue.bHistory == ApedChangeType.Add) history = apedPropertyValue.History.ToString();
				IPropertyValue NewProperty = null;
				bool bSuccess = true;
				string strErrorMessage = "Updating " + apedProperty.Name + " for " + theApedCompound.Compound1Name 
					+ "/" + theApedCompound.Compound2Name + " in " + theDatabank.Name + " is failed: ";
				ICompound theICompound1 = theApedCompound.Compound1;
				ICompound theICompound2 = theApedCompound.Compound2;
				string type1 = theICompound1.Compound1Name;
				string alias1 = "";
				string type2 = theICompound2.Compound1Name;
				string alias2 = "";
				// Same electrolyte-pair name split as in the Add branch, for each compound.
				if (theICompound1.CompoundType == CompoundType.ElectrolytePair)
				{
					string name = theICompound1.Compound1Name.Trim();
					char[] chArray = name.ToCharArray();
					int p = 0;
					for ( int j=0; j<chArray.Length; j++)
					{
						if (chArray[j] == ' ') {p = j; break;}
					}
					if (p>0) 
					{
						type1 = name.Substring(0, p);
						alias1 = name.Substring(p + 1, name.Length -p -1);
					}
				}
				if (theICompound2.CompoundType == CompoundType.ElectrolytePair)
				{
					string name = theICompound2.Compound1Name.Trim();
					char[] chArray = name.ToCharArray();
					int p = 0;
					for ( int j=0; j<chArray.Length; j++)
					{
						if (chArray[j] == ' ') {p = j; break;}
					}
					if (p>0) 
					{
						type2 = name.Substring(0, p);
						alias2 = name.Substring(p + 1, name.Length -p -1);
					}
				}
				try
				{
					// The property name comes from the stored value's property, not from the
					// edited APED property.
					myPropertyValueManager.UpdatePairPropertyValue(theDatabank, type1, alias1, type2, alias2, "NAME", myProperty.Name, true,
						values, uncertainty, uncertaintysource, datasource, citation, note, ref theProperty);
				}
				catch (GatewayException ex)
				{
					bSuccess = false;
					MessageBox.Show(strErrorMessage + ex.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				catch (Exception ex)
				{
					bSuccess = false;
					if (!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
					}
				}
				if (bSuccess) myApedDatabase.bPropertyValues = true;
			}
		}
		/// <summary>
		/// Returns true at the first of nine descriptive fields that differs between the edited and
		/// the stored citation. The key and name are not compared.
		/// </summary>
		private bool IsAnyFieldChange(ICitation citation, IApedCitation apedCitation)
		{
			if (apedCitation.Title != citation.Title) return true;
			if (apedCitation.Authors != citation.Authors) return true;
			if (apedCitation.Pages != citation.Pages) return true;
			if (apedCitation.Date != citation.Date) return true;
			if (apedCitation.Notes != citation.Notes) return true;
			if (apedCitation.Journal != citation.Journal) return true;
			if (apedCitation.Volume != citation.Volume) return true;
			if (apedCitation.Book != citation.Book) return true;
			if (apedCitation.Publisher != citation.Publisher) return true;
			return false;
		}

		/// <summary>
		/// Brings the cached identifier definition in line after a successful manager call. Add
		/// copies the identifier's name and description and sets its status and data type. Other
		/// kinds except Remove attach the returned identifier. Then GlobalProperties and
		/// AllProperties are synced by name.
		/// </summary>
		private void UpdateIdentifier(IApedProperty apedProperty, IIdentifier identifier)
		{
			if(apedProperty.bProperty == ApedChangeType.Add)
			{
				apedProperty.Name = identifier.Name;
				apedProperty.Description = identifier.Description;
				apedProperty.Property = identifier;
				apedProperty.bIdentifier = true;
				apedProperty.bProperty = ApedChangeType.NoChange;
				// Status is "System" when the name is among GlobalControl's global properties,
				// "User" otherwise.
				if (GlobalControl.GlobalProperties.Contains(apedProperty.Name)) apedProperty.Status = "System" ;
				else apedProperty.Status = "User";
				// Multi-valued identifiers become text lists with ElementCount 0; single-valued
				// ones become plain text.
				if (identifier.AllowMultiples) 
				{
					apedProperty.DataType = ApedDataType.TextList;
					apedProperty.ElementCount = 0;
                }
				else apedProperty.DataType = ApedDataType.Text;
				
			}
			else if (apedProperty.bProperty != ApedChangeType.Remove)
			{
				apedProperty.Property = identifier;
				apedProperty.bProperty = ApedChangeType.NoChange;
			}
			// Sync rule used by all the cache methods below: an absent name is added, a present
			// name is removed for a Remove change and replaced in place otherwise. The list is
			// created when GlobalProperties is null.
			SortedList mySortedList = null;
			if (myApedDatabase.GlobalProperties != null) mySortedList = (SortedList)myApedDatabase.GlobalProperties;
			else mySortedList = new SortedList();
			if (!mySortedList.ContainsKey(apedProperty.Name)) mySortedList.Add(apedProperty.Name, apedProperty);
			else if (apedProperty.bProperty == ApedChangeType.Remove) mySortedList.Remove(apedProperty.Name);
			else 
			{
				int index = mySortedList.IndexOfKey(apedProperty.Name);
				mySortedList.SetByIndex(index, apedProperty);
			}
			myApedDatabase.GlobalProperties = mySortedList;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Same as UpdateIdentifier, for a global property. Status and data type come from the
		/// stored property, and the APED property is marked as global.
		/// </summary>
		private void UpdateGlobalProperty(IApedProperty apedProperty, IProperty property)
		{
			if(apedProperty.bProperty == ApedChangeType.Add)
			{
				apedProperty.Name = property.Name;
				apedProperty.Description = property.Description;
				apedProperty.Property = property;
				apedProperty.bProperty = ApedChangeType.NoChange;
				// A true Status maps to "User" and false to "System".
				if (property.Status) apedProperty.Status = "User";
				else apedProperty.Status = "System";
				apedProperty.bGlobal = true;
				if (property.DataType == PropertyDataType.String) 
				{
					apedProperty.ElementCount = property.ElementCount;
					apedProperty.DataType = ApedDataType.TextList;
				}
				else if (property.DataType == PropertyDataType.Primary)
				{
					// Primary properties with one element become Text and those with more become
					// TextList. With zero elements the data type is left unchanged.
					if (property.ElementCount == 1) apedProperty.DataType = ApedDataType.Text;
					else if (property.ElementCount >1)
					{
						apedProperty.DataType = ApedDataType.TextList;
						apedProperty.ElementCount = property.ElementCount;
					}
				}
				else if (property.DataType == PropertyDataType.Secondary) apedProperty.DataType = ApedDataType.Text;
			}
			else if (apedProperty.bProperty != ApedChangeType.Remove)
			{
				apedProperty.Property = property;
				apedProperty.bProperty = ApedChangeType.NoChange;
			}
			SortedList mySortedList = null;
			if (myApedDatabase.GlobalProperties != null) mySortedList = (SortedList)myApedDatabase.GlobalProperties;
			else mySortedList = new SortedList();
			if (!mySortedList.ContainsKey(apedProperty.Name)) mySortedList.Add(apedProperty.Name, apedProperty);
			else if (apedProperty.bProperty == ApedChangeType.Remove) mySortedList.Remove(apedProperty.Name);
			else 
			{
				int index = mySortedList.IndexOfKey(apedProperty.Name);
				mySortedList.SetByIndex(index, apedProperty);
			}
			myApedDatabase.GlobalProperties = mySortedList;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Refreshes a property after its allowed values were rewritten. The values are read back
		/// from the manager into OldValues, the edit lists and flags are cleared, and
		/// GlobalProperties and AllProperties are synced by name.
		/// </summary>
		private void UpdateGlobalPropertyValue(IApedProperty apedProperty, IProperty property)
		{
			if (apedProperty != null)
			{
				ICollection acceptableValues = null;
				// The list is read back by name through the ref argument rather than taken from
				// the edit.
				myPropertyManager.GetPropertyEnumerations(apedProperty.Name, ref acceptableValues);
				apedProperty.bProperty = ApedChangeType.NoChange;
				apedProperty.bValue = ApedChangeType.NoChange;
				apedProperty.OldValues = acceptableValues;
				apedProperty.NewValues = null;
				apedProperty.AllValues = null;
				SortedList mySortedList = null;
				if (myApedDatabase.GlobalProperties != null) mySortedList = (SortedList)myApedDatabase.GlobalProperties;
				else mySortedList = new SortedList();
				if (!mySortedList.ContainsKey(apedProperty.Name)) mySortedList.Add(apedProperty.Name, apedProperty);
				else 
				{
					int index = mySortedList.IndexOfKey(apedProperty.Name);
					mySortedList.SetByIndex(index, apedProperty);
				}
				myApedDatabase.GlobalProperties = mySortedList;
				this.UpdateAllProperties(apedProperty);
			} 
		}

		/// <summary>
		/// Brings an ordinary property into the cache after a successful manager call, then adds,
		/// replaces or removes it in the list for its interaction type. Add copies the stored
		/// property's settings. Otherwise only a Change attaches the returned property.
		/// </summary>
		private void UpdateProperty(IApedProperty apedProperty, IProperty property)
		{
			if(apedProperty.bProperty == ApedChangeType.Add)
			{
				apedProperty.Name = property.Name;
				apedProperty.Description = property.Description;
				apedProperty.Property = property;
				if (property.Status) apedProperty.Status = "User";
				else apedProperty.Status = "System";
				// String maps to TextList. Primary with one element maps to Constant and with more
				// to Vector. Secondary maps to Text.
				if (property.DataType == PropertyDataType.String) 
				{
					apedProperty.ElementCount = property.ElementCount;
					apedProperty.DataType = ApedDataType.TextList;
				}
				else if (property.DataType == PropertyDataType.Primary)
				{
					if (property.ElementCount == 1) apedProperty.DataType = ApedDataType.Constant;
					else if (property.ElementCount >1)
					{
						apedProperty.DataType = ApedDataType.Vector;
						apedProperty.ElementCount = property.ElementCount;
					}
				}
				else if (property.DataType == PropertyDataType.Secondary) apedProperty.DataType = ApedDataType.Text;
				// Add also copies the interaction type onto the APED property before the matching
				// per-interaction list is updated.
				switch (property.InteractionType)
				{
					case InteractionType.Unary:
						apedProperty.InteractionType = ApedInteractionType.Unary;
						UpdateUnaryProperties(apedProperty);
						break;
					case InteractionType.Binary:
						apedProperty.InteractionType = ApedInteractionType.Binary;
						UpdateBinaryParameters(apedProperty);
						break;
					case InteractionType.Ternary:
						apedProperty.InteractionType = ApedInteractionType.Ternary;
						UpdateTernaryParameters(apedProperty);
						break;
					case InteractionType.Pair:
						apedProperty.InteractionType = ApedInteractionType.Pair;
						UpdatePairParameters(apedProperty);
						break;
				}
			}
			else if (property != null)
			{
				 // Remove and Change both reach the per-interaction update, which removes the
				 // entry for a Remove.
				 if (apedProperty.bProperty == ApedChangeType.Change) apedProperty.Property = property;
                switch (property.InteractionType)
				{
					case InteractionType.Unary:
						UpdateUnaryProperties(apedProperty);
						break;
					case InteractionType.Binary:
						UpdateBinaryParameters(apedProperty);
						break;
					case InteractionType.Ternary:
						UpdateTernaryParameters(apedProperty);
						break;
					case InteractionType.Pair:
						UpdatePairParameters(apedProperty);
						break;
				}
			}
		}

		/// <summary>
		/// Keeps the unary property list and its parallel name list in step. The same sorted list
		/// is stored as both UnaryProperties and EditedPureProperties, and the unary flag is set.
		/// </summary>
		private void UpdateUnaryProperties(IApedProperty apedProperty)
		{
			SortedList m_pSortedList1;
			ArrayList m_pArrayList;
			if (myApedDatabase.UnaryProperties != null) 
			{
				m_pSortedList1 = (SortedList)myApedDatabase.UnaryProperties;
				m_pArrayList = (ArrayList)myApedDatabase.UnaryPropertyNameList;
			}
			else 
			{
				m_pSortedList1 = new SortedList();
				m_pArrayList = new ArrayList();
			}
			// A new name is appended to the name list as well. A removal drops it from both lists.
			// A replacement also resets the change flag to NoChange.
			if (!m_pSortedList1.ContainsKey(apedProperty.Name)) 
			{
				m_pSortedList1.Add(apedProperty.Name, apedProperty);
				m_pArrayList.Add(apedProperty.Name);
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove) 
			{
				m_pSortedList1.Remove(apedProperty.Name);
				m_pArrayList.Remove(apedProperty.Name);
			}
			else 
			{
				apedProperty.bProperty = ApedChangeType.NoChange;
				int idx = m_pSortedList1.IndexOfKey(apedProperty.Name);
				m_pSortedList1.SetByIndex(idx, apedProperty);
			}
			myApedDatabase.UnaryProperties = m_pSortedList1;
			myApedDatabase.EditedPureProperties = m_pSortedList1;
			myApedDatabase.UnaryPropertyNameList = m_pArrayList;
			myApedDatabase.bUnaryProperties = true;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Same pattern as UpdateUnaryProperties for binary parameters; the sorted list is stored
		/// as both BinaryParameters and EditedBinaryParameters.
		/// </summary>
		private void UpdateBinaryParameters(IApedProperty apedProperty)
		{
			SortedList m_pSortedList1;
			ArrayList m_pArrayList;
			if (myApedDatabase.BinaryParameters != null) 
			{
				m_pSortedList1 = (SortedList)myApedDatabase.BinaryParameters;
				m_pArrayList = (ArrayList)myApedDatabase.BinaryParameterNameList;
			}
			else 
			{
				m_pSortedList1 = new SortedList();
				m_pArrayList = new ArrayList();
			}
			if (!m_pSortedList1.ContainsKey(apedProperty.Name)) 
			{
				m_pSortedList1.Add(apedProperty.Name, apedProperty);
				m_pArrayList.Add(apedProperty.Name);
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove) 
			{
				m_pSortedList1.Remove(apedProperty.Name);
				m_pArrayList.Remove(apedProperty.Name);
			}
			else 
			{
				apedProperty.bProperty = ApedChangeType.NoChange;
				int idx = m_pSortedList1.IndexOfKey(apedProperty.Name);
				m_pSortedList1.SetByIndex(idx, apedProperty);
			}
			myApedDatabase.BinaryParameters = m_pSortedList1;
			myApedDatabase.EditedBinaryParameters = m_pSortedList1;
			myApedDatabase.BinaryParameterNameList = m_pArrayList;
			myApedDatabase.bBinaryParameters = true;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Same pattern for pair parameters; the sorted list is stored as both PairParameters and
		/// EditedPairParameters.
		/// </summary>
		private void UpdatePairParameters(IApedProperty apedProperty)
		{
			SortedList m_pSortedList1;
			ArrayList m_pArrayList;
			if (myApedDatabase.PairParameters != null) 
			{
				m_pSortedList1 = (SortedList)myApedDatabase.PairParameters;
				m_pArrayList = (ArrayList)myApedDatabase.PairParameterNameList;
			}
			else 
			{
				m_pSortedList1 = new SortedList();
				m_pArrayList = new ArrayList();
			}
			if (!m_pSortedList1.ContainsKey(apedProperty.Name)) 
			{
				m_pSortedList1.Add(apedProperty.Name, apedProperty);
				m_pArrayList.Add(apedProperty.Name);
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove) 
			{
				m_pSortedList1.Remove(apedProperty.Name);
				m_pArrayList.Remove(apedProperty.Name);
			}
			else 
			{
				apedProperty.bProperty = ApedChangeType.NoChange;
				int idx = m_pSortedList1.IndexOfKey(apedProperty.Name);
				m_pSortedList1.SetByIndex(idx, apedProperty);
			}
			myApedDatabase.PairParameters = m_pSortedList1;
			myApedDatabase.EditedPairParameters = m_pSortedList1;
			myApedDatabase.PairParameterNameList = m_pArrayList;
			myApedDatabase.bPairParameters = true;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Same pattern for ternary parameters; the sorted list is stored as both TernaryParameters
		/// and EditedTernaryParameters.
		/// </summary>
		private void UpdateTernaryParameters(IApedProperty apedProperty)
		{
			SortedList m_pSortedList1;
			ArrayList m_pArrayList;
			if (myApedDatabase.TernaryParameters != null) 
			{
				m_pSortedList1 = (SortedList)myApedDatabase.TernaryParameters;
				m_pArrayList = (ArrayList)myApedDatabase.TernaryParameterNameList;
			}
			else 
			{
				m_pSortedList1 = new SortedList();
				m_pArrayList = new ArrayList();
			}
			if (!m_pSortedList1.ContainsKey(apedProperty.Name)) 
			{
				m_pSortedList1.Add(apedProperty.Name, apedProperty);
				m_pArrayList.Add(apedProperty.Name);
			}
			else if (apedProperty.bProperty == ApedChangeType.Remove) 
			{
				m_pSortedList1.Remove(apedProperty.Name);
				m_pArrayList.Remove(apedProperty.Name);
			}
			else 
			{
				apedProperty.bProperty = ApedChangeType.NoChange;
				int idx = m_pSortedList1.IndexOfKey(apedProperty.Name);
				m_pSortedList1.SetByIndex(idx, apedProperty);
			}
			myApedDatabase.TernaryParameters = m_pSortedList1;
			myApedDatabase.EditedTernaryParameters = m_pSortedList1;
			myApedDatabase.TernaryParameterNameList = m_pArrayList;
			myApedDatabase.bTernaryParameters = true;
			this.UpdateAllProperties(apedProperty);
		}

		/// <summary>
		/// Final step of every cache sync: applies the add, remove or replace-by-name rule to
		/// AllProperties, creating the list when it is null, and sets the APED database's bProperty
		/// flag.
		/// </summary>
		private void UpdateAllProperties(IApedProperty apedProperty)
		{
			SortedList m_pSortedList = null;
			if (myApedDatabase.AllProperties != null) m_pSortedList = (SortedList)myApedDatabase.AllProperties;
			else m_pSortedList = new SortedList();
			if (!m_pSortedList.ContainsKey(apedProperty.Name)) m_pSortedList.Add(apedProperty.Name, apedProperty);
			else if (apedProperty.bProperty == ApedChangeType.Remove) 
				m_pSortedList.Remove(apedProperty.Name);
			else 
			{
				int index = m_pSortedList.IndexOfKey(apedProperty.Name);
				m_pSortedList.SetByIndex(index, apedProperty);
			}
			myApedDatabase.AllProperties = m_pSortedList;
			myApedDatabase.bProperty = true;
		}
	}
}
