namespace IxreZa.GenerateSQL
{
    /// <summary>
    /// One output column of the finds that "Generate SQL" can select. A non-empty Value also
    /// filters the finds on that column, whether the column is selected for output or not.
    /// </summary>
    public class Option
    {
        public Option(string Name, string Column)
        {
            this.Name = Name;
            this.Column = Column;
        }

        /// <summary>
        /// The column's name in the result.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The SQL expression of the column, on the aliases of the generated FROM clause.
        /// </summary>
        public string Column { get; }

        public bool Selected { get; set; }

        public string Value { get; set; } = "";

        /// <summary>
        /// True when the option has a value to filter on; blanks around the value do not count.
        /// </summary>
        public bool Filters
        {
            get { return this.Value != null && this.Value.Trim().Length > 0; }
        }

        /// <summary>
        /// The condition of the filter on the parameter that carries the value: a value with a
        /// '%' is a LIKE pattern, any other value must be equal.
        /// </summary>
        public string Condition(string Parameter)
        {
            if (this.Value != null && this.Value.Contains("%"))
            {
                return this.Column + " LIKE " + Parameter;
            }
            return this.Column + " = " + Parameter;
        }

        /// <summary>
        /// A copy with the same column, choice and value.
        /// </summary>
        public Option Copy()
        {
            return new Option(this.Name, this.Column) { Selected = this.Selected, Value = this.Value };
        }
    }
}
