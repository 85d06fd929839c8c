/*
 * Provides a base dialog form for editing a CBaseInstruction. AttachTo casts the given instruction
 * to CBaseInstruction and keeps it for the description and results checks. Show chooses between a
 * modal and a modeless display from the style value. The cancellation flag starts false and
 * nothing in the base class changes it.
 */
using System.Windows.Forms;
using MileVia.Shared.DCCInterfaces;//from trunk project
using MileVia.Shared.GeneralInterfaces;//from general interfaces


namespace MileVia.iLinkPro.BaseDCC
{
    public class FBaseInstructionGUI : Form, IDvInstructionGUI, IGDialogTypeGUI
    {
        protected CBaseInstruction m_MyInstruction;
        protected bool m_bChangesHaveBeenCancelled;

        public FBaseInstructionGUI()
        {
            m_bChangesHaveBeenCancelled = false;
        }
        /// <summary>
        /// Shows the message only when an instruction is attached and its results are null; with no
        /// instruction attached it does nothing.
        /// </summary>
        public virtual void PresentExecutionResults()
        {
            // if we're asked to present results, check if we have any.... if we don't, tell the user.
            if ((null != m_MyInstruction) && (null == m_MyInstruction.ExecutionResults))
            {
                MessageBox.Show(this, "No Results");
            }
        }

        #region IDvInstructionGUI members

        public virtual void AttachTo(ref IDvInstruction anInstruction)
        {
            this.m_MyInstruction = (CBaseInstruction)anInstruction;
        }

        /// <summary>
        /// Reads through the attached instruction, so calling this before AttachTo throws
        /// NullReferenceException.
        /// </summary>
        public virtual string InstructionDescription
        {
            get { return(this.m_MyInstruction.Description()); }
        }

        #endregion
  
        #region IGDialogTypeGUI Members

        public string PresentationLanguage
        {
            set
            {
            }
        }
        #endregion
        #region IDvInstructionGUIWithResults Members

        public bool ChangesHaveBeenCancelled()
        {
            return m_bChangesHaveBeenCancelled;
        }

        public virtual void UpdateAttachedObjectFromUI()
        {
            // this is the root implementation of the update.
        }

        #endregion
        #region IGGUIBaseTypeGUI Members


        /// <summary>
        /// The object-typed attach required by the dialog interface ignores its argument; only the
        /// typed AttachTo stores an instruction.
        /// </summary>
        void IGDialogTypeGUI.AttachTo(ref object anObject)
        {

        }
        #endregion

        #region IGDialogTypeGUI Members

        /// <summary>
        /// The modal style blocks in ShowDialog until the form closes; any other style calls the
        /// parameterless Show and returns at once. Neither branch uses parentForm.
        /// </summary>
        public virtual void Show(ref IWin32Window parentForm, ref short Style)
        {
            if (Style == (short)enumDialogTypeGUIStyles.EGNW_MODAL)
            {
                this.ShowDialog();
            }
            else
            {
                Show();
            }
        }
        #endregion

        #region IUIBaseTypeGUI Members

        public virtual void UpdateUIFromAttachedObject()
        {

        }
        #endregion

        /// <summary>
        /// Hides the form by setting Visible to false.
        /// </summary>
        public virtual void Hide()
        {
            this.Visible = false;

        }
    }
}
