/*
 * Tests the firmware header parser on header files in a TestData folder beside the test assembly.
 * A well-annotated header must parse with no error messages into a code description whose
 * functions carry roles taken from their annotations. A header that breaks the rules must give
 * error messages that start with the check's code. The disposable parser is used in a using block:
 * Parse takes header paths, then Messages and GetCodeDescription are read.
 */
using System;
using System.IO;
using System.Linq;
using ValraLix.Flow.Firmwareparser;
using Xunit;

namespace Firmwareparser.Tests
{
    public class FirmwareParserTests
    {
        private static string TestFile(string name)
        {
            // BaseDirectory is the folder the test assembly runs from, so the TestData files have
            // to be there.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", name);
        }

        [Fact]
        public void AnnotatedHeaderParsesToCodeDescriptionWithRoles()
        {
            using (var parser = new FirmwareParser())
            {
                parser.Parse(new[] { TestFile("TemperatureBoard.h") });
                CodeDescription code = parser.GetCodeDescription();

                // Only errors fail the test; warnings and information messages are allowed.
                Assert.DoesNotContain(parser.Messages, m => m.Priority == ParsingMessagePriority.Error);
                Assert.Equal("TemperatureBoard", code.firmwarename);
                Assert.Equal("1.2", code.version);
                Assert.Equal(6, code.function.Length);

                function init = code.function.Single(f => f.name == "InitTemperature");
                Assert.Equal(ItemChoiceType.inputInit, init.ItemElementName);
                Assert.Equal("Temperature", init.Item);
                Assert.Equal(ItemChoiceType1.parameter, init.param[0].ItemElementName);
                Assert.Equal("Rate", init.param[0].Item);
                // The default value is kept as text.
                Assert.Equal("10", init.param[0].@default);
                Assert.Equal(ItemChoiceType1.enabled, init.param[1].ItemElementName);

                function read = code.function.Single(f => f.name == "ReadTemperature");
                Assert.Equal(ItemChoiceType.input, read.ItemElementName);
                Assert.Equal(ItemChoiceType1.field, read.param[0].ItemElementName);
                // The type text keeps the pointer star, preceded by a space.
                Assert.Equal("int16_t *", read.param[0].type);

                function register = code.function.Single(f => f.name == "RegisterButton");
                Assert.Equal(ItemChoiceType.@event, register.ItemElementName);
                // A parameter with no role annotation gets the role none.
                Assert.Equal(ItemChoiceType1.none, register.param[1].ItemElementName);
                Assert.Equal(ItemChoiceType.eventCallback, code.function.Single(f => f.name == "ButtonPressed").ItemElementName);
            }
        }

        [Fact]
        public void HeaderBreakingRulesGetsTheChecksMessages()
        {
            using (var parser = new FirmwareParser())
            {
                parser.Parse(new[] { TestFile("BrokenBoard.h") });

                // Each error text begins with its check code, for example "001a:", which the
                // assertions match on.
                var errors = parser.Messages.Where(m => m.Priority == ParsingMessagePriority.Error).Select(m => m.Text).ToList();
                // getter and setter of one variable with int16_t and int32_t
                Assert.Contains(errors, t => t.StartsWith("002l:"));
                // a documented function without a role
                Assert.Contains(errors, t => t.StartsWith("001a:") && t.Contains("Scale()"));
            }
        }
    }
}
