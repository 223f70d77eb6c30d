using System;
using System.Globalization;

namespace MiraRa.ExpressionEvaluator
{
    /// <summary>
    /// Evaluates the arithmetic typed into the location and size boxes: numbers with
    /// decimals, + - * /, parentheses and unary minus, with the usual precedence. Bad input throws.
    /// </summary>
    public class Calculator
    {
        private string _text;
        private int _pos;

        /// <summary>
        /// The value of Expression. Throws FormatException on a malformed expression and
        /// DivideByZeroException on division by zero.
        /// </summary>
        public double Evaluate(string Expression)
        {
            _text = Expression ?? "";
            _pos = 0;
            double value = ParseSum();
            SkipSpace();
            if (_pos < _text.Length)
                throw new FormatException(string.Format("Unexpected '{0}' in \"{1}\".", _text[_pos], _text));
            return value;
        }

        // sum := product (('+' | '-') product)*
        private double ParseSum()
        {
            double value = ParseProduct();
            while (true)
            {
                if (Accept('+')) value += ParseProduct();
                else if (Accept('-')) value -= ParseProduct();
                else return value;
            }
        }

        // product := factor (('*' | '/') factor)*
        private double ParseProduct()
        {
            double value = ParseFactor();
            while (true)
            {
                if (Accept('*')) value *= ParseFactor();
                else if (Accept('/'))
                {
                    double divisor = ParseFactor();
                    if (divisor == 0) throw new DivideByZeroException();
                    value /= divisor;
                }
                else return value;
            }
        }

        // factor := ('-' | '+') factor | '(' sum ')' | number
        private double ParseFactor()
        {
            if (Accept('-')) return -ParseFactor();
            if (Accept('+')) return ParseFactor();
            if (Accept('('))
            {
                double value = ParseSum();
                if (!Accept(')'))
                    throw new FormatException(string.Format("Missing ')' in \"{0}\".", _text));
                return value;
            }
            return ParseNumber();
        }

        /// <summary>
        /// Digits with one decimal separator: '.' or the current culture's, since the boxes are
        /// filled with culture formatted values.
        /// </summary>
        private double ParseNumber()
        {
            SkipSpace();
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.' || separator.IndexOf(_text[_pos]) >= 0))
                _pos++;
            string number = _text.Substring(start, _pos - start).Replace(separator, ".");
            double value;
            if (!double.TryParse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                throw new FormatException(string.Format("Number expected at {0} in \"{1}\".", start + 1, _text));
            return value;
        }

        private bool Accept(char Symbol)
        {
            SkipSpace();
            if (_pos < _text.Length && _text[_pos] == Symbol)
            {
                _pos++;
                return true;
            }
            return false;
        }

        private void SkipSpace()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                _pos++;
        }
    }
}
