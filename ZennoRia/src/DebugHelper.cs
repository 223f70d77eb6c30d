/*
 * Prints ADO.NET data to the debug output as plain text tables for inspection while debugging.
 * Each table-shaped overload sizes every column to the longest of its header and the values it
 * measures. It then prints a header line, a line of '=' under it and the data lines, with columns
 * joined by ' | '. The DataRow overload prints one line per row version under a 12-character
 * label, and the SqlCommand overload prints the command text and its parameters. The overloads
 * share no state; because Debug.Print is conditional on DEBUG, nothing is printed in builds that
 * do not define it.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;

namespace ZennoRia
{
    class DebugHelper
    {
        /// <summary>
        /// Prints every row of the table in its stored order. Widths come from the same ToString
        /// values that are printed, so columns line up; for example, a column named Id holding 7
        /// and 1234 gets width 4, giving 'Id  ' over '7   ' and '1234'.
        /// </summary>
        public static void Debug(DataTable table)
        {
            int[] Sizes = new int[table.Columns.Count];

            // Create Column Sizes.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                // Starting from the header length keeps a column of short or empty values as wide
                // as its name; a DBNull value converts to an empty string.
                Sizes[colIndex] = table.Columns[colIndex].ColumnName.Length;
                foreach (DataRow rw in table.Rows)
                {
                    if (rw[colIndex].ToString().Length > Sizes[colIndex])
                    {
                        Sizes[colIndex] = rw[colIndex].ToString().Length;
                    }
                }
            }

            // Create Column Header.
            StringBuilder sb = new StringBuilder();
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append(" | ");
                }
                sb.Append(table.Columns[colIndex].ColumnName.PadRight(Sizes[colIndex]));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            sb = new StringBuilder();
            // Create Row Lines.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    // Three '=' take the place of each ' | ', so the rule is exactly as long as
                    // the header; with widths 4 and 5 it is 4 + 3 + 5 = 12 characters.
                    sb.Append("".PadRight(" | ".Length, '='));
                }
                sb.Append("".PadRight(Sizes[colIndex], '='));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            foreach (DataRow rw in table.Rows)
            {
                sb = new StringBuilder();
                // Create Column Rows.
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (colIndex > 0)
                    {
                        sb.Append(" | ");
                    }

                    sb.Append(rw[colIndex].ToString().PadRight(Sizes[colIndex]));
                }
                System.Diagnostics.Debug.Print(sb.ToString());
            }
        }

        /// <summary>
        /// Widths are measured over every row of the underlying table, but only the rows the view
        /// exposes are printed, so a column stays wide even when its longest value is filtered out.
        /// </summary>
        public static void Debug(DataView view)
        {
            DataTable table = view.Table;
            
            int[] Sizes = new int[table.Columns.Count];

            // Create Column Sizes.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                Sizes[colIndex] = table.Columns[colIndex].ColumnName.Length;
                foreach (DataRow rw in table.Rows)
                {
                    if (rw[colIndex].ToString().Length > Sizes[colIndex])
                    {
                        Sizes[colIndex] = rw[colIndex].ToString().Length;
                    }
                }
            }

            // Create Column Header.
            StringBuilder sb = new StringBuilder();
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append(" | ");
                }
                sb.Append(table.Columns[colIndex].ColumnName.PadRight(Sizes[colIndex]));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            sb = new StringBuilder();
            // Create Row Lines.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append("".PadRight(" | ".Length, '='));
                }
                sb.Append("".PadRight(Sizes[colIndex], '='));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            // Enumerating the view yields its rows after its filter and sort are applied.
            foreach (DataRowView rwv in view)
            {
                sb = new StringBuilder();
                // Create Column Rows.
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (colIndex > 0)
                    {
                        sb.Append(" | ");
                    }

                    sb.Append(rwv[colIndex].ToString().PadRight(Sizes[colIndex]));
                }
                System.Diagnostics.Debug.Print(sb.ToString());
            }
        }

        /// <summary>
        /// Prints the Proposed, Original and Current versions of one row, each on its own labelled
        /// line, so an edit in progress can be compared with the stored values.
        /// </summary>
        public static void Debug(DataRow row)
        {
            DataTable table = row.Table;

            int[] Sizes = new int[table.Columns.Count];
            // A deleted row has no Current values and reading its Default version throws, so its
            // widths come from the Original version instead.
            DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;

            // Create Column Sizes.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                Sizes[colIndex] = table.Columns[colIndex].ColumnName.Length;
                // Widths come from the current value, or the Original value of a deleted row. A
                // longer Proposed or Original value, or one whose line breaks are escaped, pushes
                // its later columns out of line.
                if (row[colIndex, version].ToString().Length > Sizes[colIndex])
                {
                    Sizes[colIndex] = row[colIndex, version].ToString().Length;
                }
            }

            // Create Column Header.
            StringBuilder sb = new StringBuilder("            ");
            // The builder starts with 12 spaces, the length of each label such as 'Proposed:   ',
            // so the header and rule sit over the value columns.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append(" | ");
                }
                sb.Append(table.Columns[colIndex].ColumnName.PadRight(Sizes[colIndex]));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            sb = new StringBuilder("            ");
            // Create Row Lines.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append("".PadRight(" | ".Length, '='));
                }
                sb.Append("".PadRight(Sizes[colIndex], '='));
            }

            System.Diagnostics.Debug.Print(sb.ToString());
            // Each version gets its own try block because asking for a version the row lacks
            // throws; Proposed exists only during an edit, and an added row has no Original. The
            // empty catch drops that whole line and lets the next version print.
            try
            {
                sb = new StringBuilder("Proposed:   ");
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (colIndex > 0)
                    {
                        sb.Append(" | ");
                    }

                    // Carriage returns and line feeds are written as the text \r and \n so a
                    // multi-line value stays on this one line.
                    sb.Append(row[colIndex, DataRowVersion.Proposed].ToString().Replace("\r", "\\r").Replace("\n", "\\n").PadRight(Sizes[colIndex]));
                }
                System.Diagnostics.Debug.Print(sb.ToString());
            }
            catch
            {
            }

            try
            {
                sb = new StringBuilder("Original:   ");
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (colIndex > 0)
                    {
                        sb.Append(" | ");
                    }

                    sb.Append(row[colIndex, DataRowVersion.Original].ToString().Replace("\r", "\\r").Replace("\n", "\\n").PadRight(Sizes[colIndex]));
                }
                System.Diagnostics.Debug.Print(sb.ToString());
            }
            catch
            {
            }

            try
            {
                // The space before the colon keeps this label at 12 characters, the same as
                // 'Proposed:   ' and 'Original:   '.
                sb = new StringBuilder("Current :   ");
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (colIndex > 0)
                    {
                        sb.Append(" | ");
                    }

                    sb.Append(row[colIndex, DataRowVersion.Current].ToString().Replace("\r", "\\r").Replace("\n", "\\n").PadRight(Sizes[colIndex]));
                }
                System.Diagnostics.Debug.Print(sb.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the header, rule and one line for a single view row; a null row prints nothing.
        /// Widths are measured, unescaped, over all rows of the underlying table rather than this
        /// row alone.
        /// </summary>
        public static void Debug(DataRowView row)
        {
            if (row == null)
            {
                return;
            }

            DataTable table = row.DataView.Table;

            int[] Sizes = new int[table.Columns.Count];

            // Create Column Sizes.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                Sizes[colIndex] = table.Columns[colIndex].ColumnName.Length;
                foreach (DataRow rw in table.Rows)
                {
                    if (rw[colIndex].ToString().Length > Sizes[colIndex])
                    {
                        Sizes[colIndex] = rw[colIndex].ToString().Length;
                    }
                }
            }

            // Create Column Header.
            StringBuilder sb = new StringBuilder();
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append(" | ");
                }
                sb.Append(table.Columns[colIndex].ColumnName.PadRight(Sizes[colIndex]));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            sb = new StringBuilder();
            // Create Row Lines.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {
                if (colIndex > 0)
                {
                    sb.Append("".PadRight(" | ".Length, '='));
                }
                sb.Append("".PadRight(Sizes[colIndex], '='));
            }

            System.Diagnostics.Debug.Print(sb.ToString());

            sb = new StringBuilder();
            // Create Column Rows.
            for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
            {   
                if (colIndex > 0)
                {
                    sb.Append(" | ");
                }

                // The value is read through the view row, so it comes from the row version the
                // view exposes.
                sb.Append(row[colIndex].ToString().Replace("\r", "\\r").Replace("\n", "\\n").PadRight(Sizes[colIndex]));
            }
            System.Diagnostics.Debug.Print(sb.ToString());
        }

        /// <summary>
        /// Prints a blank separator line, the command text, then one indented line per parameter
        /// with its value in double quotes; a null or DBNull value shows as "".
        /// </summary>
        public static void Debug(SqlCommand cmd)
        {
            System.Diagnostics.Debug.Print("");
            System.Diagnostics.Debug.Print(cmd.CommandText);
            foreach (SqlParameter p in cmd.Parameters)
            {
                System.Diagnostics.Debug.Print("   {0} = \"{1}\"", p.ParameterName, p.Value);
            }
        }
    }
}
