/*
 * Parses a semicolon-separated call description into a function name, a parameter position and an
 * enabled-parameter position, each position with an optional one-character reference type. Tokens
 * are processed left to right. A token with a parenthesised part sets the function; a token
 * starting with "enabled:" sets the enabled parameter; anything else sets the plain parameter. A
 * position of zero means "not present" for the Has properties. ToString writes the set parts back
 * in the fixed order function, parameter, enabled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace ValraLix.Flow.HardwareDescription
{
    public class CallParameter
    {

        /// <summary>
        /// Matches parentheses holding zero or one character, so "read(A)" yields group "A" and
        /// "read()" yields an empty group.
        /// </summary>
        static Regex functionRegex = new Regex(@"\((.?)\)");

        internal CallParameter()
        {
            this.ParameterPos = 0;
            this.ParameterReferenceType = "";
            this.EnabledParameterPos = 0;
            this.EnabledParameterReferenceType = "";
            this.Function = "";
        }

        public CallParameter(String s) : this()
        {
            var parameterTokens = s.Split(';');
            foreach (var token in parameterTokens)
            {
                Match functionTest = functionRegex.Match(token);
                if (functionTest.Success)
                {
                    var referenceType = functionTest.Groups[1].Value;
                    // Strips the parentheses and their content from the end, e.g. "read(A)" has
                    // length 7, minus 2 minus 1 gives "read"; this assumes the parentheses close
                    // the token.
                    this.Function = token.Substring(0, token.Length - 2-referenceType.Length);
                    // A function's reference type fills the parameter reference only while it is
                    // still empty; a later plain token such as "B2" still overwrites it.
                    if (this.ParameterReferenceType == "" && referenceType != "")
                        this.ParameterReferenceType = referenceType;
                }
                else if (token.StartsWith("enabled:", StringComparison.InvariantCultureIgnoreCase))
                {
                    var hasReferenceString = 0;
                    // Index 8 is the character after "enabled:"; "enabled:B3" (length 10) gives
                    // reference "B" and position 3, while "enabled:B" is too short, so "B" is
                    // parsed as a number, fails, and the position stays 0.
                    if (token.Length > 9 && !Char.IsNumber(token,8))
                    {
                        hasReferenceString = 1;
                        this.EnabledParameterReferenceType = token.Substring(8, 1);
                    }
                    var tokenNumber = token.Substring(8+hasReferenceString);
                    int number;
                    if (Int32.TryParse(tokenNumber, out number))
                        this.EnabledParameterPos = number;            
                }
                else
                {
                    var hasReferenceString = 0;
                    // "A2" gives reference "A" and position 2; a single character such as "5" is
                    // taken as the number alone.
                    if (token.Length > 1 && !Char.IsNumber(token, 0))
                    {
                        hasReferenceString = 1;
                        this.ParameterReferenceType = token.Substring(0, 1);
                    }
                    var tokenNumber = token.Substring(hasReferenceString);
                    int number;
                    if (Int32.TryParse(tokenNumber, out number))
                        this.ParameterPos = number;            
                }
            }            
        }

        public String Function { get; set; }

        public int ParameterPos { get; set; }

        public String ParameterReferenceType { get; set; }

        public int EnabledParameterPos { get; set; }

        public String EnabledParameterReferenceType { get; set; }

        public bool HasFunction { get { return !String.IsNullOrEmpty(this.Function); } }
        /// <summary>
        /// Position 0 doubles as "absent", so an explicit "0" token is dropped by ToString.
        /// </summary>
        public bool HasParameter { get { return this.ParameterPos != 0; } }
        public bool HasEnabledParameter { get { return this.EnabledParameterPos != 0; } }

        public override string ToString()
        {
            List<String> tokens = new List<string>();
            if (this.HasFunction)
                tokens.Add(this.Function + "(" + this.ParameterReferenceType + ")");
            if (this.HasParameter)
                tokens.Add(this.ParameterReferenceType + this.ParameterPos);
            if (this.HasEnabledParameter)
                tokens.Add("enabled:" + this.EnabledParameterReferenceType + this.EnabledParameterPos);
            // For example, "A2;enabled:B3" parses and joins back to "A2;enabled:B3".
            return String.Join(";", tokens.ToArray());
        }
    }
}
