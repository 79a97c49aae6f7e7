/*
 * Value view model subclass adding nothing; both properties start unset.
 */
namespace ObteBex.Tools.ControlCanvas
{
    public class ValueViewModelDemo : ValueViewModel
    {
        public ValueViewModelDemo()
        {

        }
    }
}
