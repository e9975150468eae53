/*
 * Declares a delegate type of its own in this namespace, separate from the System.ComponentModel
 * delegate of the same name.
 */
namespace PrivoNia
{
    public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}
