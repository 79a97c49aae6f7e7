/*
 * Tests how ControlViewModel keeps ParameterValue and the DefaultValues list in step, when it
 * counts as required, and what it announces and shows as text.
 */
using System.Collections.Generic;
using Xunit;

namespace ObteBex.Tools.ControlCanvas.Tests
{
    public class ControlViewModelTests
    {
        [Fact]
        public void ParameterValueCreatesListReplacesOnlyFirstValueAndMarksDirty()
        {
            var control = new ControlViewModel();

            control.ParameterValue = "first";
            Assert.Equal(new object[] { "first" }, control.DefaultValues);
            Assert.True(control.IsDirty);

            control.DefaultValues.Add("second");
            // IsDirty is reset by hand so the next assertion shows that the second assignment
            // marks it again.
            control.IsDirty = false;
            control.ParameterValue = "changed";

            // Only index 0 is overwritten; the entry added by hand stays second.
            Assert.Equal(new object[] { "changed", "second" }, control.DefaultValues);
            Assert.True(control.IsDirty);
        }

        [Fact]
        public void IsRequiredFollowsValueAllowBlankAndNullable()
        {
            var control = new ControlViewModel();

            // Required when no value is set and either blank is disallowed or null is not allowed;
            // it is false once both are allowed or a value exists.
            control.AllowBlank = false;
            control.Nullable = true;
            Assert.True(control.IsRequired);

            control.AllowBlank = true;
            control.Nullable = false;
            Assert.True(control.IsRequired);

            control.Nullable = true;
            Assert.False(control.IsRequired);

            control.AllowBlank = false;
            control.Nullable = false;
            control.ParameterValue = "value";
            Assert.False(control.IsRequired);
        }

        [Fact]
        public void SetDefaultParametersKeepsValuesOnNullAndTakesFirstEntryOfList()
        {
            var control = new ControlViewModel();
            control.ParameterValue = "kept";

            // Null leaves the earlier value in place instead of clearing it.
            control.SetDefaultParameters((List<string>)null);
            Assert.Equal("kept", control.ParameterValue);

            control.SetDefaultParameters(new[] { "a", "b" });
            // The whole array becomes DefaultValues and its first entry becomes ParameterValue.
            Assert.Equal(new object[] { "a", "b" }, control.DefaultValues);
            Assert.Equal("a", control.ParameterValue);
        }

        [Fact]
        public void SetDefaultParametersAnnouncesParameterValueAndIsRequiredWithNewFirstValue()
        {
            var control = new ControlViewModel();
            var seen = new List<object>();
            control.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ParameterValue")
                    seen.Add(control.ParameterValue);
                if (e.PropertyName == "IsRequired")
                    seen.Add(control.IsRequired);
            };

            control.SetDefaultParameters(new List<string> { "new" });

            // Both events arrive in this order, and the handler already sees the new first value
            // and required as false, since "new" fills the value.
            Assert.Equal(new object[] { "new", false }, seen);
        }

        [Fact]
        public void ParameterValueStringGivesEmptyTextOrTheValueAsText()
        {
            var control = new ControlViewModel();
            // With no value set the text is empty rather than null; non-string values use their
            // own text, so true reads "True".
            Assert.Equal(string.Empty, control.ParameterValueString);

            control.ParameterValue = "text";
            Assert.Equal("text", control.ParameterValueString);

            control.ParameterValue = true;
            Assert.Equal("True", control.ParameterValueString);
        }
    }
}
