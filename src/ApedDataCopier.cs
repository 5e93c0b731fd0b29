using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Copies databanks and compounds from a source database into a target database through the
	/// data layer's managers: compounds with their identifiers, global values and structure, the
	/// pure, binary and pair values of a databank, its reactions, and the property definitions
	/// and citations these need. Used by the update progress page.
	/// </summary>
	internal class ApedDataCopier
	{
		private const string NAME = "NAME";
		private const string ALIAS = "ALIAS";
		private const string CASRN = "CASRN";

		private IDatabase mySource;
		private IDatabase myTarget;
		private ICompoundManager mySourceCompounds;
		private ICompoundManager myTargetCompounds;
		private IPropertyValueManager mySourceValues;
		private IPropertyValueManager myTargetValues;
		private IPropertyManager myTargetProperties;
		private ICitationManager myTargetCitations;
		private IMolDataManager myTargetMolData;
		private IIdentifier mySourceName;
		private IIdentifier myTargetName;
		/// <summary>Target definitions by name (no case), filled as they are needed.</summary>
		private Hashtable myProperties = new Hashtable(StringComparer.OrdinalIgnoreCase);
		/// <summary>Target citations by name, read once.</summary>
		private SortedList myCitations;

		/// <summary>
		/// Both databases must support compounds, properties and property values; citations,
		/// structures and reactions are copied where both support them.
		/// </summary>
		public ApedDataCopier(IDatabase source, IDatabase target)
		{
			if (source == null || target == null)
				throw new GatewayException("A source and a target database are needed to copy data.");
			mySource = source;
			myTarget = target;
			mySourceCompounds = ((ISupportsCompounds)source).CompoundManager;
			myTargetCompounds = ((ISupportsCompounds)target).CompoundManager;
			mySourceValues = ((ISupportsPropertyValues)source).PropertyValueManager;
			myTargetValues = ((ISupportsPropertyValues)target).PropertyValueManager;
			myTargetProperties = ((ISupportsProperties)target).PropertyManager;
			if (source is ISupportsCitations && target is ISupportsCitations)
				myTargetCitations = ((ISupportsCitations)target).CitationManager;
			if (target is ISupportsMolData)
				myTargetMolData = ((ISupportsMolData)target).MolDataManager;
			mySourceCompounds.GetIdentifier(NAME, ref mySourceName);
			myTargetCompounds.GetIdentifier(NAME, ref myTargetName);
		}

		/// <summary>
		/// Copies a databank with its compounds, pure, binary and pair values and reactions. The
		/// target databank is the one of the source's name when it exists, otherwise a new one;
		/// values already stored there are overwritten.
		/// </summary>
		public IDatabank CopyDatabank(IDatabank sourceDatabank)
		{
			IDatabankCollection targetDatabanks;
			myTarget.EnumerateDatabanks(out targetDatabanks);
			IDatabank targetDatabank = targetDatabanks == null ? null : targetDatabanks[sourceDatabank.Name];
			if (targetDatabank == null)
			{
				targetDatabank = ((IDatabankManager)myTarget).AddDatabank(sourceDatabank.Name, null, sourceDatabank.Description);
			}

			ICollection compounds = null;
			mySourceCompounds.GetAllCompounds(sourceDatabank, ref compounds);
			if (compounds != null)
			{
				foreach (ICompound compound in compounds)
				{
					ICompound targetCompound = CopyCompound(compound);
					CopyPureValues(sourceDatabank, compound, targetDatabank, targetCompound);
				}
			}
			CopyBinaryValues(sourceDatabank, targetDatabank);
			CopyPairValues(sourceDatabank, targetDatabank);
			CopyReactions(sourceDatabank, targetDatabank);
			return targetDatabank;
		}

		/// <summary>
		/// The target compound of the source's NAME. A compound the target lacks is created with
		/// the source's identifiers, global values and structure; one it already has is used as it
		/// is. An ALIAS or CAS number another target compound holds is left out.
		/// </summary>
		private ICompound CopyCompound(ICompound source)
		{
			string targetName = SourceName(source);
			ICompound target = null;
			myTargetCompounds.GetCompound(targetName, myTargetName, ref target);
			if (target != null)
			{
				return target;
			}

			string molStructure;
			ICollection identifierValues, globalValues;
			mySourceValues.GetAllGlobalPropertyValues(source, 1, out molStructure, out identifierValues, out globalValues);
			myTargetCompounds.AddCompound(targetName, myTargetName, ref target);

			if (identifierValues != null)
			{
				foreach (IIdentifierValue identifierValue in identifierValues)
				{
					string name = identifierValue.Identifier.Name;
					string[] values = identifierValue.ValueList;
					if (name == NAME || name == "CompoundIndex" || values == null || values.Length == 0) continue;
					AddIdentifierValue(target, identifierValue.Identifier, values);
				}
			}

			if (globalValues != null)
			{
				foreach (IPropertyValue value in globalValues)
				{
					IPropertyValue newValue = null;
					myTargetValues.AddPropertyValue(null, target, TargetProperty(value.Property), value.Value, value.Uncertainty,
						value.UncertaintySource, value.DataSourceType, TargetCitation(value.Citation), value.Notes, ref newValue);
				}
			}
			if (!string.IsNullOrEmpty(molStructure) && myTargetMolData != null)
			{
				myTargetMolData.AddStructureByName(targetName, NAME, molStructure, 1);
			}
			return target;
		}

		/// <summary>
		/// Copies the pure values of a compound in the source databank to the target compound in
		/// the target databank.
		/// </summary>
		private void CopyPureValues(IDatabank sourceDatabank, ICompound source, IDatabank targetDatabank, ICompound target)
		{
			ICollection values = null;
			mySourceValues.GetAllUnaryPropertyValues(sourceDatabank, SourceName(source), NAME, ref values);
			if (values == null || values.Count == 0) return;

			ICollection stored = null;
			myTargetValues.GetAllUnaryPropertyValues(targetDatabank, target.Compound1Name, target.Identifier == null ? NAME : target.Identifier.Name, ref stored);
			Hashtable existing = new Hashtable(StringComparer.OrdinalIgnoreCase);
			if (stored != null)
			{
				foreach (IPropertyValue value in stored) existing[value.Property.Name] = value;
			}

			foreach (IPropertyValue value in values)
			{
				IPropertyValue newValue = (IPropertyValue)existing[value.Property.Name];
				ICitation citation = TargetCitation(value.Citation);
				if (newValue != null)
				{
					myTargetValues.UpdatePropertyValue(ref newValue, true, value.Value, value.Uncertainty, value.UncertaintySource,
						value.DataSourceType, citation, value.Notes);
				}
				else
				{
					myTargetValues.AddPropertyValue(targetDatabank, target, TargetProperty(value.Property), value.Value, value.Uncertainty,
						value.UncertaintySource, value.DataSourceType, citation, value.Notes, ref newValue);
				}
			}
		}

		/// <summary>
		/// Binary parameter values, addressed by the NAMEs of the i and j compounds.
		/// </summary>
		private void CopyBinaryValues(IDatabank sourceDatabank, IDatabank targetDatabank)
		{
			ICollection databanks, compounds1, compounds2, properties, values;
			mySourceValues.GetAllBinaryPropertyValues(new ArrayList(new object[] { sourceDatabank }), null, null, null, mySourceName,
				out databanks, out compounds1, out compounds2, out properties, true, out values);
			if (values == null) return;
			foreach (IPropertyValue value in values)
			{
				string i = value.Compound.Compound1Name, j = value.Compound.Compound2Name;
				EnsureCompound(i);
				EnsureCompound(j);
				string property = TargetProperty(value.Property).Name;
				ICitation citation = TargetCitation(value.Citation);
				IPropertyValue newValue = null;
				try
				{
					myTargetValues.AddBinaryPropertyValue(targetDatabank, i, j, NAME, property, value.Value, value.Uncertainty,
						value.UncertaintySource, value.DataSourceType, citation, value.Notes, ref newValue);
				}
				catch (GatewayException)
				{
					// Already stored in the target databank: overwritten instead.
					myTargetValues.UpdateBinaryPropertyValue(targetDatabank, i, j, NAME, property, true, value.Value, value.Uncertainty,
						value.UncertaintySource, value.DataSourceType, citation, value.Notes, ref newValue);
				}
			}
		}

		/// <summary>
		/// Pair parameter values. A member is a compound or an electrolyte pair row "CATION ANION",
		/// which the target resolves itself when given as one name.
		/// </summary>
		private void CopyPairValues(IDatabank sourceDatabank, IDatabank targetDatabank)
		{
			ICollection databanks = null, compounds1 = null, compounds2 = null, properties = null, values = null;
			mySourceValues.GetAllPairPropertyValues(new ArrayList(new object[] { sourceDatabank }), null, null, mySourceName, null,
				ref databanks, ref compounds1, ref compounds2, ref properties, true, ref values);
			if (values == null) return;
			foreach (IPropertyValue value in values)
			{
				string member1 = value.Compound.Compound1Name, member2 = value.Compound.Compound2Name;
				EnsureMember(member1);
				EnsureMember(member2);
				string property = TargetProperty(value.Property).Name;
				ICitation citation = TargetCitation(value.Citation);
				IPropertyValue newValue = null;
				try
				{
					myTargetValues.AddPairPropertyValue(targetDatabank, member1, "", member2, "", NAME, property, value.Value, value.Uncertainty,
						value.UncertaintySource, value.DataSourceType, citation, value.Notes, ref newValue);
				}
				catch (GatewayException)
				{
					myTargetValues.UpdatePairPropertyValue(targetDatabank, member1, "", member2, "", NAME, property, true, value.Value,
						value.Uncertainty, value.UncertaintySource, value.DataSourceType, citation, value.Notes, ref newValue);
				}
			}
		}

		/// <summary>
		/// The reactions of the databank that involve any compound of the source database, its
		/// species stored as the compound's NAME or ALIAS. A reaction of the same name in the
		/// target is replaced.
		/// </summary>
		private void CopyReactions(IDatabank sourceDatabank, IDatabank targetDatabank)
		{
			ISupportsReactions source = mySource as ISupportsReactions;
			ISupportsReactions target = myTarget as ISupportsReactions;
			if (source == null || target == null || mySource.DatabaseVersion == APRDBAdapterGlobal.APV20_NONE) return;

			ICollection all;
			mySourceCompounds.Find(null, 2, "", null, null, mySourceName, out all);
			ArrayList keys = new ArrayList();
			foreach (ICompound compound in all) keys.Add(compound.Compound1Name);
			if (keys.Count == 0) return;

			ICollection reactions = null;
			source.ReactionManager.GetCompoundsReactions(keys, NAME, new ArrayList(new object[] { sourceDatabank.Name }), ref reactions);
			if (reactions == null) return;
			foreach (ReactionObject r in reactions)
			{
				IReaction newReaction = null;
				try
				{
					target.ReactionManager.AddReaction(targetDatabank, r.Name, r.Type, r.Synonyms, r.Coefficients, r.Exponents, r.EqConsts,
						r.Basis, r.Phase, r.EquationType, r.SymmetricEqConsts, r.SymmetricEqConstBasis, ref newReaction);
				}
				catch (GatewayException)
				{
					target.ReactionManager.DeleteReaction(r.Name);
					target.ReactionManager.AddReaction(targetDatabank, r.Name, r.Type, r.Synonyms, r.Coefficients, r.Exponents, r.EqConsts,
						r.Basis, r.Phase, r.EquationType, r.SymmetricEqConsts, r.SymmetricEqConstBasis, ref newReaction);
				}
			}
		}

		/// <summary>Copies the source compound of that NAME when the target lacks it.</summary>
		private void EnsureCompound(string name)
		{
			ICompound source = null;
			mySourceCompounds.GetCompound(name, mySourceName, ref source);
			if (source != null) CopyCompound(source);
		}

		/// <summary>A pair member: a compound, else a "CATION ANION" row whose two ions are copied.</summary>
		private void EnsureMember(string name)
		{
			ICompound source = null;
			mySourceCompounds.GetCompound(name, mySourceName, ref source);
			if (source != null)
			{
				CopyCompound(source);
				return;
			}
			string trimmed = (name ?? "").Trim();
			int p = trimmed.IndexOf(' ');
			if (p > 0)
			{
				EnsureCompound(trimmed.Substring(0, p));
				EnsureCompound(trimmed.Substring(p + 1));
			}
		}

		/// <summary>
		/// Adds the values under the target identifier of that name (created like the source's
		/// when missing), leaving out a NAME, ALIAS or CAS number already held in the target.
		/// </summary>
		private void AddIdentifierValue(ICompound target, IIdentifier sourceIdentifier, string[] values)
		{
			IIdentifier identifier = null;
			myTargetCompounds.GetIdentifier(sourceIdentifier.Name, ref identifier);
			if (identifier == null)
			{
				myTargetCompounds.AddIdentifier(sourceIdentifier.Name, sourceIdentifier.Description, sourceIdentifier.AllowMultiples, ref identifier);
			}
			if (identifier.Name == ALIAS || identifier.Name == CASRN)
			{
				ICompound holder = null;
				myTargetCompounds.GetCompound(values[0], identifier, ref holder);
				if (holder != null) return;
			}
			IIdentifierValue identifierValue = null;
			myTargetCompounds.AddIdentifierValue(target, identifier, values, ref identifierValue);
		}

		/// <summary>The target definition of that name, created like the source's when missing.</summary>
		private IProperty TargetProperty(IProperty source)
		{
			IProperty property = (IProperty)myProperties[source.Name];
			if (property != null) return property;
			myTargetProperties.GetProperty(source.Name, out property);
			if (property == null)
			{
				myTargetProperties.AddProperty(source.Name, source.Description, source.IsGlobal, source.DataType, source.InteractionType,
					source.CompoundType, source.ElementCount, source.SymmetryList, source.LabelList, source.UnitsTypeList, source.Status, ref property);
			}
			myProperties[source.Name] = property;
			return property;
		}

		/// <summary>The target citation of that name, created like the source's when missing; null for none.</summary>
		private ICitation TargetCitation(ICitation source)
		{
			if (source == null || myTargetCitations == null) return null;
			if (myCitations == null)
			{
				myCitations = new SortedList();
				myTargetCitations.GetAllCitations(ref myCitations);
				if (myCitations == null) myCitations = new SortedList();
			}
			ICitation citation = (ICitation)myCitations[source.Name];
			if (citation == null)
			{
				myTargetCitations.AddCitation(source.Name, source.Title, source.Pages, source.Journal, source.Date, source.Book, source.Volume,
					source.Publisher, source.Notes, source.Authors, ref citation);
				myCitations[source.Name] = citation;
			}
			return citation;
		}

		/// <summary>The compound's NAME in the source (Compound1Name unless it is named otherwise).</summary>
		private string SourceName(ICompound compound)
		{
			if (compound.Identifier == null || compound.Identifier.Name == NAME) return compound.Compound1Name;
			ICollection all;
			mySourceCompounds.Find(compound.Identifier, 0, compound.Compound1Name, null, null, mySourceName, out all);
			foreach (ICompound found in all) return found.Compound1Name;
			return compound.Compound1Name;
		}
	}
}
