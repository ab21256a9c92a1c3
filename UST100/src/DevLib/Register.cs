using System.Collections.Generic;

namespace DevLib
{
    /// <summary>
    /// One holding register: address, limits, last value read and, for a choice register, the
    /// names of its values in order.
    /// </summary>
    public class Register
    {
        private short address;
        private short value;
        private short minimumValue;
        private short maximumValue;
        private string name = "";
        private string turkishDescription = "";
        private List<Parameter> parameterList = new List<Parameter>();

        public short Address
        {
            get { return address; }
            set { address = value; }
        }

        public short Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public short MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        public short MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string TurkishDescription
        {
            get { return turkishDescription; }
            set { turkishDescription = value; }
        }

        public List<Parameter> ParameterList
        {
            get { return parameterList; }
            set { parameterList = value; }
        }
    }

    public class Parameter
    {
        private string name = "";

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
