/*
 * Declares one event, PropertyChanging, typed by PropertyChangingEventHandler.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public interface INotifyPropertyChanging
	{
		event PropertyChangingEventHandler PropertyChanging;
	}
}
