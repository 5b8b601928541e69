/*
 * Handler signature that takes one CEvent and returns nothing.
 */
namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);
}
