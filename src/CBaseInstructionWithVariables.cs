/*
 * Extends the base instruction with a reference to a variables pool that callers set through
 * VariablesPoolToUse; the reference stays null until then.
 */
using MileVia.Shared.VariablesInterfaces;//from sharedclasses\variables

namespace MileVia.iLinkPro.BaseDCC
{
    public class CBaseInstructionWithVariables : CBaseInstruction , IVVariablesPoolClient
    {
        #region data members
        protected IVVariablesPool m_VariablesPool;
        #endregion

        #region constructors
        public CBaseInstructionWithVariables(string strDesignation,
                                             string strIconName, string strMyDeviceDesignation)
            : base(strDesignation, strIconName, strMyDeviceDesignation)
        {

        }
        #endregion

        #region iVVariablesPoolClient Members

        public virtual IVVariablesPool VariablesPoolToUse
        {
            get { return (this.m_VariablesPool); }
            set {this.m_VariablesPool = value;}
        }

        /// <summary>
        /// Changes no variable and always reports true, whatever the search and replacement
        /// variables are.
        /// </summary>
        public virtual bool ReplaceVariable(ref IVVariable SearchVar, ref IVVariable ReplaceVar)
        {
            return true;
        }
        #endregion   
    }
}
