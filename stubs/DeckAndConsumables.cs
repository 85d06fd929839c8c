// Stand-in for the maker's shared assemblies MileVia.Shared.DeckBasicDefs and
// MileVia.Shared.Consumables: only the members that the library, its example and its tests call.
using MileVia.Shared.MaterialInterface;

namespace MileVia.Shared.DeckBasicDefs
{
    /// <summary>
    /// Where a deck element stands on the deck.
    /// </summary>
    public class CDeckElementInfo
    {
        protected short m_RowOnDeck;

        public short RowOnDeck
        {
            get { return m_RowOnDeck; }
            set { m_RowOnDeck = value; }
        }
    }
}

namespace MileVia.Shared.Consumables
{
    /// <summary>
    /// A consumable is a material known by its name.
    /// </summary>
    public class clsConsumable : IDvMaterial
    {
        protected string m_Name;

        public clsConsumable(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
        }
    }
}
