/*
 * Observable list of control view models that re-raises each item's property changes.
 */
namespace ObteBex.Tools.ControlCanvas
{
    public class ControlCollection : ObservableCollectionEx<ControlViewModel>
    {
        
    }
}
