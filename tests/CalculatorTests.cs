/*
 * Checks Calculator2D and Calculator3D through their calculate methods, which return false to
 * refuse and otherwise give the value through an out parameter. The tests cover formulas in x and
 * in x and y, how operators group, the functions sin and log, and refusals of malformed or
 * undefined input. They also check that a decimal dot is read under a culture whose separator is a
 * comma.
 */
using System.Globalization;
using Xunit;

public class CalculatorTests
{
    /// <summary>
    /// A refusal fails the test with the formula as its message, so callers only ever get values of
    /// accepted formulas.
    /// </summary>
    static float Eval(string formula, float x)
    {
        float y;
        Assert.True(new Calculator2D().calculate2D(formula, x, out y), formula);
        return y;
    }

    [Fact]
    public void FormulaInX()
    {
        // (-2)^2 - 2*(-2) + 1 = 4 + 4 + 1 = 9; the last argument is the number of decimal places
        // compared.
        Assert.Equal(9f, Eval("x^2-2*x+1", -2), 4);
    }

    [Fact]
    public void FormulaInXAndY()
    {
        float z;
        Assert.True(new Calculator3D().calculate3D("y*y-2*y+1+x", 1, 3, out z));
        Assert.Equal(5f, z, 4);

        Calculator3D c = new Calculator3D();
        // sin(2) is about 0.9093, which squared is about 0.8268 and times y = 3 gives 2.4805, so
        // the power applies to sin(x) before the multiplication.
        Assert.True(c.calculate3D("y*sin(x)^2", 2, 3, out z));
        Assert.Equal(2.4805f, z, 3);
        Assert.False(c.calculate3D("y+co", 0, 0, out z));
        Assert.False(c.calculate3D("x*", 0, 0, out z));
        Assert.False(c.calculate3D("", 0, 0, out z));
    }

    [Fact]
    public void OperatorsGroupByRankFromTheLeft()
    {
        // Left grouping gives (3-2)-1 = 0 and (8/4)/2 = 1, where right grouping would give 2 and
        // 4.
        Assert.Equal(0f, Eval("3-2-1", 0), 4);
        Assert.Equal(1f, Eval("8/4/2", 0), 4);
        Assert.Equal(1f, Eval("x*x-2*x+1", 2), 4);
        Assert.Equal(1f, Eval("-x+3", 2), 4);
        // 512 is 2^(3^2) = 2^9, whereas grouping from the left would give (2^3)^2 = 64.
        Assert.Equal(512f, Eval("2^3^2", 0), 2);
        Assert.Equal(18f, Eval("2*3^2", 0), 4);
        Assert.Equal(2.8186f, Eval("2*sin(x)+1", 2), 3);
        // The first argument is the base, since 2^3 = 8.
        Assert.Equal(3f, Eval("log(2,8)", 0), 4);
        Assert.Equal(0.8268f, Eval("sin(x)^2", 2), 3);

        float y;
        Calculator2D c = new Calculator2D();
        // Division by zero, an unclosed bracket, a log base of 1, an unfinished name, a trailing
        // operator and an empty formula must each make the method return false.
        Assert.False(c.calculate2D("1/0", 0, out y));
        Assert.False(c.calculate2D("(1+2", 0, out y));
        Assert.False(c.calculate2D("log(1,5)", 0, out y));
        Assert.False(c.calculate2D("1+si", 0, out y));
        Assert.False(c.calculate2D("2*x-", 0, out y));
        Assert.False(c.calculate2D("", 0, out y));
    }

    [Fact]
    public void ReadsADecimalDotWhateverTheCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so 1.5 and 0.5 come out right only if parsing
        // ignores the current culture; the finally block restores the culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            float z;
            Assert.Equal(3f, Eval("1.5*x", 2), 4);
            Assert.True(new Calculator3D().calculate3D("x*y+0.5", 2, 3, out z));
            Assert.Equal(6.5f, z, 4);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
