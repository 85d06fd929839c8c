/*
 * Defines the base instruction that every device instruction can derive from. It holds a
 * designation, an icon name and the designation of its owning device. Most interface members
 * return fixed defaults, such as one step, no results, no tags and no retries, and do nothing on
 * load, save or variable locking. ToString, Description and GetStepDesignation all build their
 * text from the designation.
 */
using System;
using System.Collections.Generic;
using MileVia.Shared.VariablesInterfaces;//from shared variables
using MileVia.Shared.GeneralInterfaces;//from general interfaces
using MileVia.Shared.DCCInterfaces;//from trunk project

namespace MileVia.iLinkPro.BaseDCC
{
    public class CBaseInstruction : IDvInstruction
    {
        #region data members
        protected string m_strDesignation;
        protected string m_strIconName;
        protected string m_strMyDeviceDesignation;
        /// <summary>
        /// Holds the devices this instruction uses; after construction it holds exactly one entry,
        /// the owning device's designation.
        /// </summary>
        protected List<string> m_colUsedDevices;
        #endregion

        #region constructors
        public CBaseInstruction(string strDesignation, string strIconName, string strMyDeviceDesignation)
        {
            this.m_strDesignation = strDesignation;
            this.m_strIconName = strIconName;
            this.m_strMyDeviceDesignation = strMyDeviceDesignation;
            m_colUsedDevices = new List<string>();
            // The used-device list starts with the device designation.
            m_colUsedDevices.Add(this.m_strMyDeviceDesignation);
            return;
        }
        #endregion

        public override string ToString()
        {
            return Description();
        }
        public virtual string Description()
        {
            return (m_strDesignation);
        }
        /// <summary>
        /// Appends the step number to the designation with no separator, so designation "Move" and
        /// step 3 give "Move3".
        /// </summary>
        public virtual string GetStepDesignation(ref Int32 StepNumber)
        {
            return (Designation + StepNumber.ToString());
        }

        /// <summary>
        /// Each read joins the designation to a newly generated GUID, so two reads of the same
        /// instance never return the same string.
        /// </summary>
        public String InstanceGUID
        {
            get { return (Designation + CDCCAdapterUtilities.CreateNewGUID()); }
        }

        public String Designation
        {
            get { return (this.m_strDesignation); }
            set { m_strDesignation = value; }
        }

        public void set_Designation(ref String strValue)
        {
            m_strDesignation = strValue;
        }

        /// <summary>
        /// The base type cannot clone itself and returns null; a subclass has to override this to
        /// supply a fresh instance.
        /// </summary>
        public virtual MileVia.Shared.DCCInterfaces.IDvInstruction NewInstance()
        {
            return null;
        }
        public virtual Int32 GetTotalNumberOfSteps()
        {
            return (1);
        }

        /// <summary>
        /// The getter always yields null and the setter discards its value, so
        /// FBaseInstructionGUI.PresentExecutionResults reports "No Results" for a plain base
        /// instruction.
        /// </summary>
        public virtual IDvResultData ExecutionResults
        {
            get { return (null); }
            set { }
        }

        public virtual void set_ExecutionResults(ref IDvResultData Results)
        {
        }

        /// <summary>
        /// Returns the instruction's own list rather than a copy, so a caller that adds to or
        /// removes from it changes this instruction's used devices.
        /// </summary>
        public List<String> GetUsedDevices()
        {
            return m_colUsedDevices;
        }


        public virtual void Load(ref IGPersistObject aPersistObject)
        {
        }

        public virtual void Save(ref IGPersistObject aPersistObject)
        {
        }

        public String GraphicsName
        {
            get { return m_strIconName; }
        }

        public virtual String LineTag
        {
            get { return (String.Empty); }
        }
        public virtual string ErrorHandler
        {
            get { return (String.Empty); }
        }
        public virtual bool isCommentedOut
        {
            get { return false; }
        }
        public virtual Int32 RetryCount
        {
            get { return 0; }
        }
        /// <summary>
        /// Two instructions match when both GraphicsName and Designation are equal by string value;
        /// a null Instruction throws NullReferenceException on the first property access.
        /// </summary>
        public virtual bool CompareTo(ref IDvInstruction Instruction)
        {
            if ((Instruction.GraphicsName == this.GraphicsName) &&
                (Instruction.Designation == this.Designation))
            {
                return true;
            }
            return false;
        }

        public virtual bool IsVariableInUse(ref IVVariable aVariable)
        {
            return false;
        }

        public virtual void LockOutputParameters()
        {
            // For base class, this is a NO-OP
        }

        public virtual void ReleaseOutputParameters()
        {
            // For base class, this is a NO-OP
        }

        /// <summary>
        /// The base type has no variables to check, so it always reports them as available.
        /// </summary>
        public virtual bool AreAllVariablesAvailable()
        {
            // For base class, this is a NO-OP
            return true;
        }
    }
}
