/*
 * Marks an asset that a MasterDataFactory can hold.
 */
namespace Hopscotch.Common.MasterData
{
    internal interface IMasterData
    {
    }
}
