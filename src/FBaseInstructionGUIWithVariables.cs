/*
 * Adds a write-only reference to a variables-pool GUI; it stays null until set, and nothing in
 * this class reads it.
 */
using MileVia.Shared.VariablesInterfaces;//from sharedclasses\variables

namespace MileVia.iLinkPro.BaseDCC
{
    public class FBaseInstructionGUIWithVariables : FBaseInstructionGUI,IVVariablesPoolGUIClient
    {
        protected IVVariablesPoolGUI m_MyVariablesPoolGUI;

        public FBaseInstructionGUIWithVariables()
        {
            m_MyVariablesPoolGUI = null;
        }

        #region IVVariablesPoolGUIClient Members

        public virtual IVVariablesPoolGUI VariablesPoolGUIToUse
        {
            set { this.m_MyVariablesPoolGUI = value; }
        }

        #endregion
    }
}
