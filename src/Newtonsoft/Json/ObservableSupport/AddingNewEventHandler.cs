/*
 * Handler signature that takes a sender object and AddingNewEventArgs and returns nothing.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
