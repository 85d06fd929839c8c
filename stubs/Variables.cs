// Stand-in for the maker's shared assembly MileVia.iLinkPro.Variables: only the members that the
// library, its example and its tests call.
using System;
using System.Collections.Generic;
using MileVia.Shared.DeckBasicDefs;
using MileVia.Shared.GeneralInterfaces;
using MileVia.Shared.VariablesInterfaces;

namespace MileVia.iLinkPro.Variables
{
    /// <summary>
    /// The variables of a layout, keyed by designation.
    /// </summary>
    public class VariablePool : IVVariablesPool
    {
        /// <summary>
        /// Saved variables are the objects VARIABLE0, VARIABLE1, ...
        /// </summary>
        public const string VARIABLE_TAG = "VARIABLE";

        protected Dictionary<string, IVVariable> m_Variables = new Dictionary<string, IVVariable>();

        /// <summary>
        /// Add throws on a duplicate or null designation.
        /// </summary>
        public Dictionary<string, IVVariable> Variables
        {
            get { return m_Variables; }
        }

        /// <summary>
        /// Returns null when no variable has that designation.
        /// </summary>
        public IVVariable LookupVariableWithDesignation(string designation)
        {
            IVVariable variable;
            m_Variables.TryGetValue(designation, out variable);
            return variable;
        }

        public void RemoveConsumableFromVariablePool(string name)
        {
            m_Variables.Remove(name);
        }
    }

    /// <summary>
    /// A deck element of a layout: its designation and where it stands on the deck.
    /// </summary>
    public class CDeckElementVariable : IVDeckElementVariable
    {
        protected string m_Designation;
        protected CDeckElementInfo m_Value = new CDeckElementInfo();

        /// <summary>
        /// Reads the current object of the persist object; a value it lacks stays null, a row 0.
        /// </summary>
        public CDeckElementVariable(IGPersistObject persist)
        {
            m_Designation = persist.ReadValue("Designation");
            string row = persist.ReadValue("RowOnDeck");
            if (row != null)
            {
                m_Value.RowOnDeck = Int16.Parse(row);
            }
        }

        public string Designation
        {
            get { return m_Designation; }
        }

        public CDeckElementInfo Value
        {
            get { return m_Value; }
        }
    }
}
