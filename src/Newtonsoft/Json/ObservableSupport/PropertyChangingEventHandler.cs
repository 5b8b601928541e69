/*
 * Handler signature for property-changing events: a sender object plus PropertyChangingEventArgs.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
