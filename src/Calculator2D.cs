/*
 * Evaluates a formula string at one value of x using a number stack and an operator stack.
 * calculate2D pads signs that lack a left operand, then scans the string one character at a time:
 * getNum reads numbers, operators and function names go onto the operator stack, and
 * calculateStack applies pending operators whenever precedence or a ')' requires it. x lives in a
 * static field, so all instances share the value set by the latest call. The number left on top
 * after the final reductions is the result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using UnityEngine.Assertions;


/// <summary>
/// Evaluates an infix formula in x with a number stack and an operator stack. Returns false on
/// division by zero, an invalid log, an unclosed '(', or an operator short of numbers.
/// </summary>
public class Calculator2D
{
    public static float x;

    /// <summary>
    /// Reads the run of digits and '.' at index as a float, parsed with the invariant culture so
    /// '.' is the decimal point on any locale. index is left on the number's last character because
    /// the scan loop adds one afterwards: in "12.5+x" read from 0 it stops at '+' (4), steps back
    /// to 3 and returns 12.5.
    /// </summary>
    public float getNum(string s, ref int index) {
        bool numbreak = false;
        string num = "";
        while (!numbreak) {
            if ((s[index] >= '0' && s[index] <= '9') || s[index]=='.') {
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
    /// Applies operators from the top of opstack to numstack until prior tells it to stop,
    /// returning false on a failed operation and true otherwise. prior 0 reduces through the
    /// nearest '(' and removes it, 1 stops at + or -, 2 stops at + - * /, and 3 stops only at '('.
    /// Functions and '^' on top are always applied, and an empty opstack ends the loop.
    /// </summary>
    bool calculateStack(int prior,ref Stack<float> numstack, ref Stack<char> opstack) {
        while (opstack.Count > 0) {
            // An operator short of numbers, as in "2+" or "sin()", fails.
            if (numstack.Count < ("+-*/^l".IndexOf(opstack.Peek()) >= 0 ? 2 : 1))
                return false;
            switch (opstack.Peek()) {
                case '+':
                    // As the lowest precedence, + waits when the call comes from * or /: in 2+3*4
                    // it stays pending until 3*4 is 12, giving 14.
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
                        // The right operand is on top and is popped first, so for 5-3 r is 3, m is
                        // 5 and 2 is pushed.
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
                        if (r == 0)
                            return false;
                        m = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(m/r);
                    }
                    break;
                // Every prior stops at a '(', and only prior 0, used for ')', removes it, so no
                // call reduces operators below an open bracket.
                case '(':
                    if (prior == 0)
                        opstack.Pop();
                    return true;
                case 's':
                    {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Sin(top));
                        break;
                    }
                case 'c':
                    {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Cos(top));
                        break; 
                    }
                case 't':
                    {
                        opstack.Pop();
                        var top = numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Tan(top));
                        break;
                    }
                case '^':
                    {
                        opstack.Pop();
                        var pow= numstack.Peek();
                        numstack.Pop();
                        var num= numstack.Peek();
                        numstack.Pop();
                        numstack.Push(Mathf.Pow(num, pow));
                        break;
                    }
                case 'l':
                    {
                        opstack.Pop();
                        // The value is on top with the base under it, as in log(2,8), which gives
                        // Mathf.Log(8, 2) = 3; the comma falls to the scan's default case and is
                        // skipped.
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
    /// Returns true with the value of s at x = xIn in yOut; on every false return yOut stays 0.
    /// </summary>
    public bool calculate2D(string s, float xIn, out float yOut) {
        x = xIn;
        yOut = 0;
        Stack<char> opstack = new Stack<char>();
        Stack<float> numstack = new Stack<float>();
        int length = s.Length;
        // Pads a sign that has no left operand with 0: "-x" becomes "0-x" and "(+2)" becomes
        // "(0+2)". length grows with s so the scan reaches the end. After a pad, the loop meets
        // the same sign again one place on, now after '0', so it is padded only once.
        for (int i=0;i<length;i++) {
            if (s[i] == '+' || s[i] == '-') { 
                if (i == 0) {
                    s = "0" + s;
                    length += 1;
                }
                else{ 
                    if (s[i - 1] == '(') {
                        s = s.Insert(i, "0");
                        length += 1;
                    }
            }
            }
        }


        int index = 0;
        while (index < length) {
            Debug.Log(s[index]);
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
                case '(':
                    opstack.Push('(');
                    break;
                case ')':
                    // Reduces back to the matching '(' and removes it. A function pushed before
                    // that '(' stays on opstack above the bracket's value and is applied by the
                    // next operator or at the end.
                    if (!calculateStack(0, ref numstack, ref opstack))
                        return false;
                    break;
                // Before pushing, reduces everything pending down to the nearest '(', so a run of
                // + and - groups from the left: 3-2-1 gives 0.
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
                // * and / reduce pending * / ^ and functions, stopping at + - or '(': 8/4/2 gives 1.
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
                    // index + 3 < length keeps the look-ahead inside s. On a match the function
                    // and its '(' are pushed and index moves onto that '(' so the increment below
                    // steps past it; an 's' not starting "sin(" is skipped.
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
                    if (opstack.Count != 0 && "sctl".IndexOf(opstack.Peek()) >= 0) {
                        Stack<char> function = new Stack<char>();
                        function.Push(opstack.Pop());
                        if (!calculateStack(3, ref numstack, ref function))
                            return false;
                    }
                    // A pending '^' is left alone, so 2^3^2 ends as 3^2 = 9 then 2^9 = 512, and
                    // 2*3^2 as 2*9 = 18; a later * or + does reduce it, so 2^3*2 gives 16.
                    opstack.Push('^');
                    break;
                case 'l'://log
                    if (index + 3 < length && s[index + 1] == 'o' && s[index + 2] == 'g' && s[index + 3] == '(') {
                        opstack.Push('l');
                        opstack.Push('(');
                        index += 3;
                    }
                    break;
                // Spaces, commas and any other character are skipped.
                default:
                    break;
            }
            index++;
        }

        // A '(' on top means a bracket was never closed. Testing for it here also ends the loop,
        // since calculateStack(3) returns at a '(' without removing it.
        while (opstack.Count > 0)
        {
            if (opstack.Peek() == '(')
                return false;
            if (!calculateStack(3, ref numstack, ref opstack))
                return false;
        }

        // An empty formula leaves numstack empty, and TryPeek gives false and 0.
        return numstack.TryPeek(out yOut);
    }

}
