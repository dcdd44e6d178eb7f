namespace Rendario.Common.Quantities
{
    using System;
    using System.Windows.Forms;

    using Rendario.Common.Types;

    /// <summary>
    /// Hooks a WinForms Binding so the control shows and edits a plain double in desiredPrefix
    /// while the bound property holds a Quantity.
    /// </summary>
    public class QuantityFormatter
    {
        private readonly SIPrefix desiredPrefix;

        public QuantityFormatter(Binding binding)
            : this(binding, SIPrefix.None)
        {
        }

        public QuantityFormatter(Binding binding, SIPrefix desiredPrefix)
        {
            this.desiredPrefix = desiredPrefix;
            binding.Format += this.binding_Format;
            binding.Parse += this.binding_Parse;
        }

        private void binding_Parse(object sender, ConvertEventArgs e)
        {
            // e.DesiredType needs a public constructor taking (double, SIPrefix); the typed number,
            // a double or the text of a text box, is read as being in desiredPrefix.
            e.Value = (Quantity)Activator.CreateInstance(e.DesiredType, new object[] { Convert.ToDouble(e.Value), this.desiredPrefix });
        }

        private void binding_Format(object sender, ConvertEventArgs e)
        {
            e.Value = ((Quantity)e.Value).GetValue(this.desiredPrefix);
        }
    }
}
