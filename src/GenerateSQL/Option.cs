namespace IxreZa.GenerateSQL
{
    /// <summary>
    /// One output column of the finds that "Generate SQL" can select. A non-empty Value also
    /// filters the finds on that column.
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
    }
}
