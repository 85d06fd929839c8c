/*
 * Tests the deck element controller: loading a layout into a variable pool, looking up material
 * rows, losing a moved material, and turning a finished drag and drop into one drop event in deck
 * coordinates. CTestDeckController pins Left and Top at 100 and 50 so drop offsets give fixed
 * numbers, and it exposes the protected completion call.
 */
using System.Collections.Generic;
using MileVia.iLinkPro.BaseDCC;
using MileVia.iLinkPro.Variables;
using MileVia.Shared.Consumables;
using MileVia.Shared.GeneralInterfaces;
using MileVia.Shared.MaterialInterface;
using MileVia.Shared.VariablesInterfaces;
using Xunit;

namespace MileVia.iLinkPro.BaseDCC.Tests
{
    /// <summary>
    /// A driver's deck element: placed at 100/50 on the deck, it completes drops as its GUI would.
    /// </summary>
    public class CTestDeckController : CBaseDeckElementController
    {
        public CTestDeckController() : base("Deck1")
        {
        }

        public override float Left
        {
            get { return 100.0f; }
            // Ignores writes so the position stays fixed.
            set { }
        }

        public override float Top
        {
            get { return 50.0f; }
            set { }
        }

        public void CompleteDrop(float relX, float relY)
        {
            MaterialDragDropComplete(this, relX, relY);
        }
    }

    public class DeckLayoutTests
    {
        private CTestDeckController m_Controller = new CTestDeckController();

        private short Row(IVVariablesPool pool, string name)
        {
            return m_Controller.getLogicalPositionForMaterialInPool(ref pool, ref name);
        }

        [Fact]
        public void LoadedLayoutGivesRowsSkipsBadObjectsAndLosesMovedMaterial()
        {
            IVVariablesPool pool = new VariablePool();
            IGPersistObject persist = new CXmlPersistObject("layout.xml");
            short count = short.Parse(persist.ReadValue("VariableCount"));
            m_Controller.LoadLayout(ref pool, ref persist, ref count);

            // Loading is expected to leave exactly two variables in the pool.
            Assert.Equal(2, ((VariablePool)pool).Variables.Count);
            Assert.Equal(2, Row(pool, "Plate1"));
            Assert.Equal(5, Row(pool, "Plate2"));
            Assert.Equal(-1, Row(pool, "Plate9"));

            // The move acts through the controller's own pool property, so the loaded pool is
            // assigned to it first.
            m_Controller.VariablePool = pool;
            IDvMaterial moved = new clsConsumable("Plate2");
            m_Controller.MaterialMovedFromThisLayout(ref moved);
            Assert.Equal(-1, Row(pool, "Plate2"));
        }

        [Fact]
        public void CompletedDragDropIsReportedOnceInDeckCoordinates()
        {
            List<string> drops = new List<string>();
            m_Controller.MaterialDroppedFromSource +=
                (ref object sender, ref float absX, ref float absY, ref IDvMaterial material) =>
                    drops.Add(absX + "/" + absY + "/" + material.Name);

            float x = 0.0f;
            float y = 0.0f;
            IDvMaterial plate = new clsConsumable("Plate1");
            m_Controller.DragDropMaterial(ref x, ref y, ref plate);
            // Adding Left gives 25 + 100 = 125, while the test expects y to pass through as -9999
            // instead of being offset by Top.
            m_Controller.CompleteDrop(25.0f, -9999.0f);
            // A second completion for the same drag must not raise another event.
            m_Controller.CompleteDrop(30.0f, 30.0f);

            Assert.Equal(new[] { "125/-9999/Plate1" }, drops);
        }
    }
}
