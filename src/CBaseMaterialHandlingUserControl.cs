using System.Windows.Forms;
using MileVia.Shared.MaterialInterface;

namespace MileVia.iLinkPro.BaseDCC
{
    /// <summary>
    /// The CBaseMaterialHandlingUserControl is a base UserControl used simply to enforce a common
    /// base class across all UserControls used as the MaterialHandling GUIs.  It currently has
    /// no behavioral responsibilities, as this interface provides no specific functionality.
    /// </summary>
    public class CBaseMaterialHandlingUserControl : UserControl
    {
        #region constructors
        /// <summary>
        /// Marker base class for material-handling GUIs; it adds no behaviour.
        /// </summary>
        public CBaseMaterialHandlingUserControl()
        {

        }
        #endregion
    }
}
