// Stand-in for UnionAssets' CEvent, the argument of DataEventHandlerFunction.
namespace UnionAssets.FLE {
	public class CEvent {
	}
}
