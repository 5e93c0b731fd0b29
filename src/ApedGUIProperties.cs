using System;
using System.Collections;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for Properties.
	/// </summary>
	public class ApedGUIProperties
	{
		/// <summary>
		/// Parameterless form builds nothing; the work is done by the constructors that fill an out
		/// list.
		/// </summary>
		public ApedGUIProperties()
		{
		}

		/// <summary>
		/// Builds the view list keyed by property name: identifiers, global property values, then
		/// STRUCTURE and DATABANKLIST. Adding a name twice throws ArgumentException from
		/// SortedList.Add.
		/// </summary>
		public ApedGUIProperties(IDbankCompound dbankcompound, IPropertyValueManager propertyValueManager, ICompoundManager compoundManager, IApedDatabase apedDatabase, out SortedList viewGlobalProperties)
		{
			viewGlobalProperties = new SortedList();
			SortedList globalList = null;

			// A null GlobalProperties falls back to an empty list, so every entry below gets a
			// freshly built ApedProperty.
			if (apedDatabase.GlobalProperties != null)
			{
				// get them
				globalList = (SortedList)apedDatabase.GlobalProperties;
		
			}
			else
			{
				// we have no global properties, so this must
				// be a newly created Aped database
				globalList = new SortedList();
			}

			ICompound compound = dbankcompound.Compound;
			// Yes, we want to do these speedups
			int bSpeedups = 1;
			string molStructure = null;
			ICollection identifierValues = null;
			ICollection propertyValues = null;
			ICollection databankList = null;

			// Failures here are reported in a message box and not rethrown; the out values stay
			// null and the loops below are skipped, but STRUCTURE and DATABANKLIST are still added
			// with null values.
			try
			{
				// Get all the "Global" properties (Real4, Sets, Real8, Integer4, Identifiers)
				propertyValueManager.GetAllGlobalPropertyValues(compound, bSpeedups, out molStructure, out identifierValues, out propertyValues);

				//Also need to do current databank list here or when tree-view first created ...
				compoundManager.GetCompoundDatabankList(compound, out databankList);

			}
			catch(GatewayException ex)
			{
				// An empty exception message means the detail has to be fetched from the gateway;
				// if that is also empty nothing is shown.
				if (ex.Message  == "")
				{
					// Get the gateway error
					string Error = ApedGlobal.GatewayError();
					if ( Error != "")
					{
						// Report the error
						System.Windows.Forms.MessageBox.Show(Error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// Report the exception
					System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

			}
			catch(Exception exc)
			{
				// Get rid of serialization errors
				if (!exc.Message.Contains("Cannot access a disposed object"))  
				{
					System.Windows.Forms.MessageBox.Show(exc.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);	
				}
			}

			if (identifierValues != null && identifierValues.Count > 0)
			{
				foreach(IIdentifierValue identifierValue in identifierValues)
				{
					IIdentifier identifier = identifierValue.Identifier;

					IApedProperty apedProperty = null;

					string name = identifier.Name;

					// CompoundIndex is left out of the list.
					if (!(name == "CompoundIndex"))
					{

						// A property already known to the database is reused as is, so its
						// DataType comes from there and not from the rules below.
						if (globalList.ContainsKey(name))
						{
							apedProperty = (IApedProperty)globalList[name];
						}
						else
						{
							apedProperty = new ApedProperty();  
							apedProperty.Name = identifier.Name;
							apedProperty.Description = identifier.Description;
							apedProperty.Property = identifier;

							apedProperty.bIdentifier = true;
							// Identifiers that allow multiples are shown as a text list, all
							// others as single text.
							if (identifier.AllowMultiples)
							{
								// This also seems to be the ONLY way to figure out if it's a "Point" property !!!!!
								apedProperty.DataType = ApedDataType.TextList;

							}
							else
							{
								apedProperty.DataType = ApedDataType.Text;
							}

						}

						ApedGUIProperty apGUIProperty = new ApedGUIProperty(identifier.Name, apedProperty, identifierValue, compound);

						// Identifier and property names share one key space; a global property
						// named like an identifier makes the later Add throw.
						viewGlobalProperties.Add(name, apGUIProperty);
					}

				}

			}

			// Some globals don't have CompoundIndex Identifier; Because of this we have to have this duplicated code here!!!! (How AMF-MOLE DLL was designed....)
			if (propertyValues != null && propertyValues.Count > 0)
			{
				foreach (IPropertyValue propertyValue in propertyValues)
				{
					IProperty property = propertyValue.Property;

					// Globals
					if (property.IsGlobal)
					{

						IApedProperty apedProperty = null;

						string name = property.Name;

						if (globalList.ContainsKey(name))
						{
							apedProperty = (IApedProperty)globalList[name];
						}
						else
						{

							apedProperty = new ApedProperty();  
							apedProperty.Name = property.Name;
							apedProperty.Description = property.Description;
							apedProperty.Property = property;
							apedProperty.bGlobal = true;
							// Integer4 becomes a text list; Real8 is single text for one element
							// and a text list for more; Real4 is single text. Any other type, or
							// Real8 with ElementCount 0, keeps DataType Unknown.
							if (property.DataType == PropertyDataType.Integer4)
							{
								apedProperty.DataType = ApedDataType.TextList;
							}
							else if (property.DataType == PropertyDataType.Real8)
							{
								if (property.ElementCount == 1)
								{
									apedProperty.DataType = ApedDataType.Text;
								}
								else if (property.ElementCount > 1) 
								{
									apedProperty.DataType = ApedDataType.TextList;
									// Only the multi-element case copies ElementCount; other new
									// properties keep the default of 1.
									apedProperty.ElementCount = property.ElementCount;
								}
							}
							else if (property.DataType == PropertyDataType.Real4)
							{
								apedProperty.DataType = ApedDataType.Text;
							}

						}

						ApedGUIProperty apGUIProperty = new ApedGUIProperty(property.Name, apedProperty, propertyValue, compound);

						viewGlobalProperties.Add(name, apGUIProperty);
					}
				}
			} 

			// Add Structure
			IApedProperty apedPropertySt = null;
			// STRUCTURE and DATABANKLIST use the object-valued constructor, so their raw values go
			// straight into Value.
			string nameSt = "STRUCTURE";
			apedPropertySt = new ApedProperty();
			apedPropertySt.Name = nameSt;
			apedPropertySt.Description = "Molecular structure";
			apedPropertySt.DataType = ApedDataType.Text;

			object molStructureObj = molStructure;
			ApedGUIProperty apGUIPropertySt = new ApedGUIProperty(nameSt, apedPropertySt, molStructureObj, compound);
			viewGlobalProperties.Add(nameSt, apGUIPropertySt);

			// Add databanklist
			IApedProperty apedPropertyDBL = null;
			string nameDBL = "DATABANKLIST";
			apedPropertyDBL = new ApedProperty();
			apedPropertyDBL.Name = nameDBL;
			apedPropertyDBL.Description = "Databank list";
			apedPropertyDBL.DataType = ApedDataType.Text;

			object databankListObj = databankList;
			ApedGUIProperty apGUIPropertyDBL = new ApedGUIProperty(nameDBL, apedPropertyDBL, databankListObj, compound);		
			viewGlobalProperties.Add(nameDBL, apGUIPropertyDBL);


		}

		/// <summary>
		/// Edit variant of the constructor above: same identifier and global property rules, but it
		/// does not query the databank list and adds no DATABANKLIST entry.
		/// </summary>
		public ApedGUIProperties(IDbankCompound dbankcompound, IPropertyValueManager propertyValueManager, 
			IApedDatabase apedDatabase, out SortedList editGlobalProperties)
		{
			editGlobalProperties = new SortedList();
			SortedList globalList = null;

			if (apedDatabase.GlobalProperties != null)
			{
				// get them
				globalList = (SortedList)apedDatabase.GlobalProperties;
		
			}
			else
			{
				// we have no global properties, so this must
				// be a newly created Aped database
				globalList = new SortedList();
			}

			ICompound compound = dbankcompound.Compound;
			// Yes, we want to do these speedups
			int bSpeedups = 1;
			string molStructure = null;
			ICollection identifierValues = null;
			ICollection propertyValues = null;

			// On failure the message is shown and the out values stay null, so only STRUCTURE is
			// added.
			try
			{
				// Get all the "Global" properties (Real4, Sets, Real8, Integer4, Identifiers)
				propertyValueManager.GetAllGlobalPropertyValues(compound, bSpeedups, out molStructure, out identifierValues, out propertyValues);
			}
			catch(GatewayException ex)
			{
				if (ex.Message  == "")
				{
					// Get the gateway error
					string Error = ApedGlobal.GatewayError();
					if ( Error != "")
					{
						// Report the error
						System.Windows.Forms.MessageBox.Show(Error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// Report the exception
					System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

			}
			catch(Exception exc)
			{
				// Get rid of serialization errors
				if (!exc.Message.Contains("Cannot access a disposed object"))  
				{
					System.Windows.Forms.MessageBox.Show(exc.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);	
				}	
			}

			if (identifierValues != null && identifierValues.Count > 0)
			{
				foreach(IIdentifierValue identifierValue in identifierValues)
				{
					IIdentifier identifier = identifierValue.Identifier;

					IApedProperty apedProperty = null;

					string name = identifier.Name;

					// CompoundIndex is left out of the edit list as well.
					if (!(name == "CompoundIndex"))
					{

						if (globalList.ContainsKey(name))
						{
							apedProperty = (IApedProperty)globalList[name];
						}
						else
						{
							apedProperty = new ApedProperty();
							apedProperty.Name = identifier.Name;
							apedProperty.Description = identifier.Description;
							apedProperty.Property = identifier;
					
							apedProperty.bIdentifier = true;
							if (identifier.AllowMultiples)
							{
								// This also seems to be the ONLY way to figure out if it's a "Point" property !!!!!
								apedProperty.DataType = ApedDataType.TextList;

							}
							else
							{
								apedProperty.DataType = ApedDataType.Text;
							}
						}

						ApedGUIProperty apGUIProperty = new ApedGUIProperty(identifier.Name, apedProperty, identifierValue, compound);
					
						editGlobalProperties.Add(name, apGUIProperty);
					}

				}
				
			}

			// Some globals don't have CompoundIndex Identifier; Because of this we have to have this duplicated code here!!!! (How AMF-MOLE DLL was designed....)
			if (propertyValues != null && propertyValues.Count > 0)
			{
				foreach (IPropertyValue propertyValue in propertyValues)
				{
					IProperty property = propertyValue.Property;
					// Globals
					if (property.IsGlobal)
					{

						IApedProperty apedProperty = null;

						string name = property.Name;

						// Reused database properties keep their own DataType; new ones are typed
						// by the rules below.
						if (globalList.ContainsKey(name))
						{
							apedProperty = (IApedProperty)globalList[name];
						}
						else
						{
							apedProperty = new ApedProperty();  
							apedProperty.Name = property.Name;
							apedProperty.Description = property.Description;
							apedProperty.Property = property;
							apedProperty.bGlobal = true;
							if (property.DataType == PropertyDataType.Integer4)
							{
								apedProperty.DataType = ApedDataType.TextList;

							}
							else if (property.DataType == PropertyDataType.Real8)
							{
								if (property.ElementCount == 1)
								{
									apedProperty.DataType = ApedDataType.Text;

								}
								else if (property.ElementCount > 1) 
								{
									apedProperty.DataType = ApedDataType.TextList;
									apedProperty.ElementCount = property.ElementCount;

								}
							}
							else if (property.DataType == PropertyDataType.Real4)
							{
								apedProperty.DataType = ApedDataType.Text;
							}

						}

						ApedGUIProperty apGUIProperty = new ApedGUIProperty(property.Name, apedProperty, propertyValue, compound);

						editGlobalProperties.Add(name, apGUIProperty);
					}
				}
			} 

			// Add Structure

			IApedProperty apedPropertySt = null;
			string nameSt = "STRUCTURE";
			apedPropertySt = new ApedProperty();
			apedPropertySt.Name = nameSt;
			apedPropertySt.Description = "Molecular structure";
			apedPropertySt.DataType = ApedDataType.Text;

			object molStructureObj = molStructure;
			ApedGUIProperty apGUIPropertySt = new ApedGUIProperty(nameSt, apedPropertySt, molStructureObj, compound);		
			editGlobalProperties.Add(nameSt, apGUIPropertySt);
		}
	}
}
