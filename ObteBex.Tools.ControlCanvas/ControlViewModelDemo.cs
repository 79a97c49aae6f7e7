/*
 * Control view model whose constructor presets fixed values describing a sample drop-down entry.
 */
using System;

namespace ObteBex.Tools.ControlCanvas
{
    public class ControlViewModelDemo : ControlViewModel
    {
        public ControlViewModelDemo()
        {
            Id = 1;
            Width = 100;
            Name = "Customer ID:";
            Prompt = "This is the prompt";
            // Creates DefaultValues holding this one entry, so IsRequired reads false despite
            // AllowBlank and Nullable being false.
            ParameterValue = "Test";
            ControlType = ObteBex.Tools.ControlCanvas.Infrastructure.ControlTypeEnum.DropDown;
            AllowBlank = false;
            IsInDesign = true;
            MultiValue = true;
            Nullable = false;
        }
    }
}
