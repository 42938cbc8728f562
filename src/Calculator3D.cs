/*
 * Evaluates a formula string at one (x, y) pair using a number stack and an operator stack.
 * calculate3D pads signs that lack a left operand, then scans the string: numbers, x and y go onto
 * numstack, operators and function names go onto opstack, and calculateStack applies pending
 * operators when precedence or a ')' requires it. x and y are static, so all instances share the
 * values set by the latest call. The number on top once every operator is applied is z.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using UnityEngine.Assertions;


public class Calculator3D {

    public static float x;
    public static float y;

    /// <summary>
    /// Returns the float written at index, made of digits and '.', using the invariant culture so
    /// '.' is the decimal point everywhere. It ends with index on the number's last digit, which
    /// the scan's own increment then passes: "3.75*y" read from 0 returns 3.75 with index 3.
    /// </summary>
    public float getNum(string s, ref int index) {
        bool numbreak = false;
        string num = "";
        while (!numbreak) {
            if ((s[index] >= '0' && s[index] <= '9') || s[index] == '.') {
                num += s[index];
                index++;
            }
            else {
                break;
            }

            if (index >= s.Length) {
                break;
            }
        }//found next non number index-1;
        index--;
        return float.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// prior 0 pops through and removes the matching '(', and 1 stops before + or -. 2 stops before
    /// + - * /, and 3 reduces everything down to a '('. Fails on a zero divisor, an invalid log or
    /// an operator short of numbers.
    /// </summary>
    bool calculateStack(int prior, ref Stack<float> numstack, ref Stack<char> opstack) {
        while (opstack.Count > 0) {
            // An operator short of numbers, as in "2+" or "sin()", fails.
            if (numstack.Count < ("+-*/^l".IndexOf(opstack.Peek()) >= 0 ? 2 : 1))
                return false;
            switch (opstack.Peek()) {
                case '+':
                    // Calls for * or / (prior 1) stop at + and -, keeping them pending so x+y*2
                    // multiplies first.
                    if (prior == 1 || prior == 2) {
                        return true;
                    }
                    else {
                        float r = 0;
                        float m = 0;
                        opstack.Pop();
                        r = numstack.Peek();
                        numstack.Pop();
                        m = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(m + r);

                    }
                    break;
                case '-':
                    if (prior == 1 || prior == 2) {
                        return true;
                    }
                    else {
                        float r = 0;
                        float m = 0;
                        opstack.Pop();
                        // The left operand lies under the right one, so m - r keeps the written
                        // order: 7-2 pops r = 2, then m = 7, and pushes 5.
                        r = numstack.Peek();
                        numstack.Pop();
                        m = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(m - r);

                    }
                    break;
                case '*':
                    if (prior == 2) {
                        return true;
                    }
                    else {
                        float r = 0;
                        float m = 0;
                        opstack.Pop();
                        r = numstack.Peek();
                        numstack.Pop();
                        m = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(m * r);
                    }
                    break;
                case '/':
                    if (prior == 2) {
                        return true;
                    }
                    else {
                        float r = 0;
                        float m = 0;
                        opstack.Pop();
                        r = numstack.Peek();
                        numstack.Pop();
                        // A zero divisor ends the evaluation with false rather than pushing an
                        // infinity.
                        if (r == 0)
                            return false;
                        m = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(m / r);
                    }
                    break;
                // Only prior 0 removes the '(' it reaches; every other call returns there, so
                // reductions never cross an open bracket.
                case '(':
                    if (prior == 0)
                        opstack.Pop();
                    return true;
                // A function reaches the top only once its bracket has closed, so the single
                // number it takes is that bracket's value.
                case 's': {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Sin(top));
                        break;
                    }
                case 'c': {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Cos(top));
                        break;
                    }
                case 't': {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Tan(top));
                        break;
                    }
                case '^': {
                        opstack.Pop();
                        // The exponent was pushed last, so x^2 gives Mathf.Pow(x, 2).
                        var pow = numstack.Peek();
                        numstack.Pop();
                        var num = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Pow(num, pow));
                        break;
                    }
                case 'l': {
                        opstack.Pop();
                        // log(b,v) leaves v on top and b under it, so log(10,100) gives
                        // Mathf.Log(100, 10) = 2. A value of 0 or less, or a base of 0 or less or
                        // exactly 1, returns false.
                        var t = numstack.Peek();
                        numstack.Pop();
                        if (t <= 0)
                            return false;
                        var tbottom = numstack.Peek();
                        numstack.Pop();
                        if (tbottom <= 0 || tbottom == 1)
                            return false;
                        numstack.Push(Mathf.Log(t, tbottom));
                        break;
                    }
                default:
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true with the formula's value at (xIn, yIn) in zOut; every false return leaves zOut
    /// at 0.
    /// </summary>
    public bool calculate3D(string s, float xIn,float yIn, out float zOut) {
        x = xIn;
        y = yIn;
        zOut = 0;
        Stack<char> opstack = new Stack<char>();
        Stack<float> numstack = new Stack<float>();
        int length = s.Length;
        // A sign at the start or just after '(' gets a 0 inserted before it, so "-y" is read as
        // "0-y" and "(-x)" as "(0-x)". length is raised with each insert. The loop then meets the
        // moved sign after the new '0', so nothing is padded twice.
        for (int i = 0; i < length; i++) {
            if (s[i] == '+' || s[i] == '-') {
                if (i == 0) {
                    s = "0" + s;
                    length += 1;
                }
                else {
                    if (s[i - 1] == '(') {
                        s = s.Insert(i, "0");
                        length += 1;
                    }
                }
            }
        }


        int index = 0;
        // Each case leaves index on the last character it used, and the increment at the bottom
        // moves on to the next one.
        while (index < length) {
            switch (s[index]) {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    numstack.Push(getNum(s, ref index));
                    break;
                case 'x':
                    numstack.Push(x);
                    break;
                case 'y':
                    numstack.Push(y);
                    break;
                case '(':
                    opstack.Push('(');
                    break;
                case ')':
                    // Pops operators down to the matching '(' and removes it. A sin, cos, tan or
                    // log standing before that '(' stays pending above the bracket's value until
                    // the next operator or the end.
                    if (!calculateStack(0, ref numstack, ref opstack))
                        return false;
                    break;
                // Everything pending is reduced to the nearest '(' before pushing, so a run of + and
                // - groups from the left.
                case '+':
                    if (!calculateStack(3, ref numstack, ref opstack))
                        return false;
                    opstack.Push('+');
                    break;
                case '-':
                    if (!calculateStack(3, ref numstack, ref opstack))
                        return false;
                    opstack.Push('-');
                    break;
                // * and / reduce pending * / ^ and functions, down to the nearest + - or '('.
                case '*':
                    if (!calculateStack(1, ref numstack, ref opstack))
                        return false;
                    opstack.Push('*');
                    break;
                case '/':
                    if (!calculateStack(1, ref numstack, ref opstack))
                        return false;
                    opstack.Push('/');
                    break;
                case 's'://sin
                    // The bound check keeps the look-ahead within s. A match pushes the function
                    // with its '(' and moves index onto the '('; other letters, including a lone
                    // 's', fall through and are skipped.
                    if (index + 3 < length && s[index + 1] == 'i' && s[index + 2] == 'n' && s[index + 3] == '(') {
                        opstack.Push('s');
                        opstack.Push('(');
                        index += 3;
                    }
                    break;
                case 'c'://cos
                    if (index + 3 < length && s[index + 1] == 'o' && s[index + 2] == 's' && s[index + 3] == '(') {
                        opstack.Push('c');
                        opstack.Push('(');
                        index += 3;
                    }
                    break;
                case 't'://tan
                    if (index + 3 < length && s[index + 1] == 'a' && s[index + 2] == 'n' && s[index + 3] == '(') {
                        opstack.Push('t');
                        opstack.Push('(');
                        index += 3;
                    }
                    break;
                // A function whose ')' has just closed is applied first, so sin(x)^2 squares sin(x).
                // Nothing else is reduced, so 2^3^2 groups from the right.
                case '^'://pow
                    // The function alone is moved to a new stack so calculateStack applies it
                    // without touching anything below.
                    if (opstack.Count != 0 && "sctl".IndexOf(opstack.Peek()) >= 0) {
                        Stack<char> function = new Stack<char>();
                        function.Push(opstack.Pop());
                        if (!calculateStack(3, ref numstack, ref function))
                            return false;
                    }
                    // Pending '^' are not reduced here, so with y = 2, 3^y^2 ends as 2^2 = 4 then
                    // 3^4 = 81; a later +, -, * or / reduces it first.
                    opstack.Push('^');
                    break;
                case 'l'://log
                    if (index + 3 < length && s[index + 1] == 'o' && s[index + 2] == 'g' && s[index + 3] == '(') {
                        opstack.Push('l');
                        opstack.Push('(');
                        index += 3;
                    }
                    break;
                // Anything else, such as spaces or the comma in log(b,v), is skipped.
                default:
                    break;
            }
            index++;
        }

        // Reduces what remains. A '(' on top means an unclosed bracket, and checking for it also
        // stops the loop from spinning, since calculateStack(3) returns at a '(' without popping
        // it.
        while (opstack.Count > 0) {
            if (opstack.Peek() == '(')
                return false;
            if (!calculateStack(3, ref numstack, ref opstack))
                return false;
        }

        // An empty formula leaves numstack empty, and TryPeek gives false and 0.
        return numstack.TryPeek(out zOut);
    }

}
