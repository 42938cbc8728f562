using Xunit;

public class CalculatorTests
{
    static float Eval(string formula, float x)
    {
        float y;
        Assert.True(new Calculator2D().calculate2D(formula, x, out y), formula);
        return y;
    }

    [Fact]
    public void FormulaInX()
    {
        Assert.Equal(9f, Eval("x^2-2*x+1", -2), 4);
    }

    [Fact]
    public void FormulaInXAndY()
    {
        float z;
        Assert.True(new Calculator3D().calculate3D("y*y-2*y+1+x", 1, 3, out z));
        Assert.Equal(5f, z, 4);
    }

    [Fact]
    public void OperatorsGroupByRankFromTheLeft()
    {
        Assert.Equal(0f, Eval("3-2-1", 0), 4);
        Assert.Equal(1f, Eval("8/4/2", 0), 4);
        Assert.Equal(1f, Eval("x*x-2*x+1", 2), 4);
        Assert.Equal(1f, Eval("-x+3", 2), 4);
        Assert.Equal(512f, Eval("2^3^2", 0), 2);
        Assert.Equal(18f, Eval("2*3^2", 0), 4);
        Assert.Equal(2.8186f, Eval("2*sin(x)+1", 2), 3);
        Assert.Equal(3f, Eval("log(2,8)", 0), 4);

        float y;
        Calculator2D c = new Calculator2D();
        Assert.False(c.calculate2D("1/0", 0, out y));
        Assert.False(c.calculate2D("(1+2", 0, out y));
        Assert.False(c.calculate2D("log(1,5)", 0, out y));
    }
}
