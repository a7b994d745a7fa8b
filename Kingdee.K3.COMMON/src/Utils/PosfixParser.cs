/*
 * Turns an infix arithmetic expression over one-character operands into postfix form and evaluates
 * it; it can first rewrite the expression so that brackets are multiplied out. Parse runs an
 * operator-stack conversion and leaves its result in the static posfixExpression, which the static
 * Calculate reads. So Parse must run before Calculate, and both share their buffers with every
 * instance. Convrt repeats ConvertExpression, which takes bracket levels and positions from
 * GetBrackInfo, uses FixPosition to find the factor beside a bracket, and has RebuildString spread
 * that factor over the bracket's terms, carrying minus signs as '^' meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Kingdee.K3.COMMON.Utils
{
    public class PosfixParser
    {
        /// <summary>
        /// Holds operator characters during Parse and boxed doubles during Calculate; each method
        /// clears it before use.
        /// </summary>
        private static Stack myStack = new Stack();
        /// <summary>
        /// Output of Parse and input of Calculate; Parse empties it first, so it holds only the
        /// latest result.
        /// </summary>
        private static StringBuilder posfixExpression = new StringBuilder();

        private string strA = "G+((A-B)*(C+D))*F";
        private string strB = "(A+B)*C";

        /// <summary>
        /// One bracket pair, written below as (Deep, LeftPosition, RightPosition): Deep is the
        /// level of its '(' (0 at top level), and the positions are the indexes of the '(' and its
        /// matching ')'.
        /// </summary>
        private struct BracketInfo
        {
            public BracketInfo(int deep, int leftposition, int rightposition)
            {
                Deep = deep;
                LeftPosition = leftposition;
                RightPosition = rightposition;
            }
            public int Deep;
            public int LeftPosition;
            public int RightPosition;
        }
        private List<BracketInfo> BracketList = new List<BracketInfo>();

        /// <summary>
        /// MaxDeep is the level of the deepest '(' and PreDeep the level just above it;
        /// GetBrackInfo resets only MaxDeep, and PreDeep is read only when MaxDeep is above 0,
        /// which means it was set in the same call.
        /// </summary>
        int MaxDeep = 0;
        int PreDeep;

        private string _expression;

        /// <summary>
        /// 将指定的中缀表达式转换为后缀表达式
        /// </summary>
        public string Parse()
        {
            // top is the next free slot in posfix.
            int top = 0;

            myStack.Clear();
            if (posfixExpression.Length > 0)
            {
                posfixExpression.Remove(0, posfixExpression.Length);//清空错误结果 
            }

            char ch, ch2;
            char[] chArray = expression.ToCharArray();
            // Brackets are never written, so the output may not fill posfix; the remaining '\0'
            // slots are skipped when the string is built.
            char[] posfix = new char[chArray.Length];
            int len = chArray.Length;

            for (int i = 0; i < len; i++)
            {
                ch = chArray[i];
                // Every character other than the four operators and the brackets is an operand and
                // goes straight to the output, so "12" yields the two operands '1' and '2'.
                if (IsOperand(ch))
                {
                    posfix[top++] = ch;
                }
                else
                {
                    if (ch == '(')
                        myStack.Push(ch);
                    else if (ch == ')')
                    {
                        // A ')' moves operators to the output until its '(' is found, and that '('
                        // is dropped.
                        while (!IsEmpty(myStack))
                        {
                            ch = (char)myStack.Pop();
                            if (ch == '(')
                            {
                                break;
                            }
                            posfix[top++] = ch;
                        }
                    }
                    else
                    {
                        if (!IsEmpty(myStack))
                        {
                            do
                            {
                                ch2 = (char)myStack.Pop();
                                // Stacked operators of equal or higher priority are output first,
                                // so equal priorities group left to right: "A-B+C" gives "AB-C+".
                                // A '(' has priority 0 and stops the popping.
                                if (Priority(ch) > Priority(ch2))
                                {
                                    myStack.Push(ch2);
                                    myStack.Push(ch);
                                    break;
                                }
                                else
                                {
                                    posfix[top++] = ch2;
                                    if (IsEmpty(myStack))
                                    {
                                        myStack.Push(ch);
                                        break;
                                    }
                                }
                            }
                            while (!IsEmpty(myStack));
                        }
                        else
                        {
                            myStack.Push(ch);
                        }
                    }
                }
            }
            // Operators left at the end follow in stack order, so "(A+B)*C" gives "AB+C*".
            while (!IsEmpty(myStack))
                posfix[top++] = (char)myStack.Pop();

            for (int i = 0; i < posfix.Length; i++)
                if (posfix[i] != '\0')
                    posfixExpression.Append(posfix[i]);

            return posfixExpression.ToString();
        }

        /// <summary>
        /// 求后缀表达式的值
        /// </summary>
        public static double Calculate()
        {
            double right;
            double left;
            double result;
            char op;
            char[] posfix = posfixExpression.ToString().ToCharArray();

            myStack.Clear();

            for (int i = 0; i < posfix.Length; i++)
            {
                op = posfix[i];
                //复合类型转换
                if (IsOperand(op))
                {
                    // Each operand character is read as one digit, so '7' pushes 7.
                    myStack.Push(Convert.ToDouble(op - '0'));
                }
                else
                {
                    // The first value popped is the right-hand operand, which is why GetValue
                    // computes left op right.
                    right = Convert.ToDouble(myStack.Pop());
                    left = Convert.ToDouble(myStack.Pop());
                    result = GetValue(op, right, left);
                    myStack.Push(result);
                }
            }
            // The last value on the stack is the result: "23+4*" computes 2+3=5, then 5*4=20.
            return Convert.ToDouble(myStack.Pop());
        }


        private static double GetValue(char op, double right, double left)
        {
            switch (op)
            {
                case '+':
                    return left + right;
                case '-':
                    return left - right;
                case '*':
                    return left * right;
                case '/':
                    // Dividing by zero gives Infinity or NaN, as doubles do, with no exception.
                    return left / right;
                default:
                    return 0;
            }
        }

        private static bool IsEmpty(Stack st)
        {

            return st.Count == 0 ? true : false;
        }

        private static bool IsOperand(char ch)
        {
            // These six are the only characters that are not operands.
            char[] operands = { '+', '-', '*', '/', '(', ')' };
            for (int i = 0; i < operands.Length; i++)
                if (ch == operands[i])
                    return false;
            return true;
        }

        private static int Priority(char ch)
        {
            // Anything that is not an operator, '(' included, gets 0.
            int priority = 0;
            switch (ch)
            {
                case '+':
                    priority = 1;
                    break;
                case '-':
                    priority = 1;
                    break;
                case '*':
                    priority = 2;
                    break;
                case '/':
                    priority = 2;
                    break;

            }
            return priority;
        }

        public string expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        /// <summary>
        /// Repeats until no '(' remains, or until a pass leaves a bracket that cannot be expanded
        /// (one under a division); Parse evaluates such a bracket as it stands.
        /// </summary>
        public void Convrt()
        {
            while (expression.IndexOf('(') >= 0)
            {
                string before = expression;
                ConvertExpression();
                if (expression == before)
                    break;
            }
        }

        /// <summary>
        /// 取得一个中缀表达式的所有信息
        /// </summary>
        private void GetBrackInfo(string strExpression)
        {
            // State is rebuilt on each call, so it describes only the string passed in.
            BracketList.Clear();
            MaxDeep = 0;

            if (strExpression.Length > 0)
            {
                int deep = 0;
                // The '(' still open, innermost last, so that each ')' is paired with its own '('.
                Stack<int> openpositions = new Stack<int>();
                int leftposition_now = 0;
                int leftposition_first = 0;
                int rightposition_last = 0;
                for (int i = 0; i < strExpression.Length; i++)
                {
                    // A '(' is given the level before it opens, so a top-level '(' is level 0. In
                    // "G+((A-B)*(C+D))*F" the pairs are (1,3,7), (1,9,13) and (0,2,14), and
                    // MaxDeep is 1.
                    if (strExpression[i].Equals('('))
                    {
                        if (deep == 0)
                        {
                            leftposition_first = i;
                        }
                        if (MaxDeep < deep)
                        {
                            MaxDeep = deep;
                            PreDeep = deep - 1;
                        }
                        openpositions.Push(i);
                        deep++;
                    }
                    if (strExpression[i].Equals(')'))
                    {
                        // A ')' with no open '(' makes Pop throw InvalidOperationException.
                        deep--;
                        rightposition_last = i;
                        leftposition_now = openpositions.Pop();
                        // Pairs are added as they close, so an enclosing pair follows every pair
                        // inside it.
                        if (deep == 0)
                        {
                            BracketList.Add(new BracketInfo(deep, leftposition_first, rightposition_last));
                        }
                        else
                        {
                            BracketList.Add(new BracketInfo(deep, leftposition_now, rightposition_last));
                        }
                    }
                }
            }
        }

        private void ConvertExpression()
        {
            GetBrackInfo(expression);

            string strLeftString = string.Empty;
            string strRightString = string.Empty;
            string strConvert = string.Empty;
            string strResult = string.Empty;
            string strRestString = string.Empty;
            int Column_Leftposition = 0;
            int Column_Rightposition = 0;
            int Next_Leftposition = 0;
            int Next_Rightposition = 0;

            // With no nesting, the last top-level pair is expanded: "(A+B)*C" gives left "",
            // content "A+B" and right "*C", rebuilt as "A*C+B*C".
            if (MaxDeep == 0)
            {
                foreach (BracketInfo brackItmeInfo in BracketList)
                {
                    if (brackItmeInfo.Deep == MaxDeep)
                    {
                        if (brackItmeInfo.LeftPosition > 0)
                        {
                            strLeftString = expression.Substring(0, brackItmeInfo.LeftPosition);
                        }
                        else
                        {
                            strLeftString = "";
                        }
                        if (brackItmeInfo.RightPosition == expression.Length - 1)
                        {
                            strRightString = "";
                        }
                        else
                        {
                            strRightString = expression.Substring(brackItmeInfo.RightPosition + 1);
                        }
                        strConvert = expression.Substring(brackItmeInfo.LeftPosition + 1, brackItmeInfo.RightPosition - brackItmeInfo.LeftPosition - 1);
                    }
                }
                // Only the factors next to the bracket are multiplied out; the terms before and
                // after them stay as they are.
                int iFactorPosition = FixPosition("left", strLeftString);
                // strOuterString keeps the text before the factor unchanged; for "A+(B-C)" it is
                // "A+" and the factor is empty.
                string strOuterString = strLeftString.Substring(0, iFactorPosition);
                int iRestPosition = FixPosition("right", strRightString);
                // FixPosition returns -1 when the right side has no '+' or '-'; like 0, that
                // leaves the whole right string as the factor.
                if (iRestPosition > 0)
                {
                    strRestString = strRightString.Substring(iRestPosition);
                    strRightString = strRightString.Substring(0, iRestPosition);
                }
                // A minus ending the outer text flips the later terms, so "A-(B-C)" becomes
                // "A-B+C".
                strResult = strOuterString + RebuildString(strLeftString.Substring(iFactorPosition), strRightString, strConvert, strRestString, strOuterString.EndsWith("-"));
                expression = strResult;
            }

            if (MaxDeep > 0)
            {
                int RevisitPosition_E;
                foreach (BracketInfo brackItmeInfo in BracketList)
                {
                    if (brackItmeInfo.Deep == MaxDeep)
                    {
                        // The last pair at the deepest level is the one expanded;
                        // Column_Rightposition points just past its ')'.
                        Column_Leftposition = brackItmeInfo.LeftPosition;
                        Column_Rightposition = brackItmeInfo.RightPosition + 1;
                        strConvert = expression.Substring(brackItmeInfo.LeftPosition + 1, brackItmeInfo.RightPosition - brackItmeInfo.LeftPosition - 1);
                    }
                    // The enclosing pair is the one that holds the innermost pair taken above.
                    if (brackItmeInfo.Deep == PreDeep && brackItmeInfo.LeftPosition < Column_Leftposition)
                    {
                        Next_Leftposition = brackItmeInfo.LeftPosition + 1;
                        Next_Rightposition = brackItmeInfo.RightPosition;
                    }
                }
                // The left slice runs from just inside the enclosing '(' to the inner '('.
                // FixPosition moves its start past any '+' or '-', so only the adjoining factor is
                // multiplied.
                if (Column_Leftposition - Next_Leftposition > 0)
                {
                    strLeftString = expression.Substring(Next_Leftposition, Column_Leftposition - Next_Leftposition);
                    RevisitPosition_E = FixPosition("left", strLeftString);
                    Next_Leftposition = Next_Leftposition + RevisitPosition_E;
                    strLeftString = expression.Substring(Next_Leftposition, Column_Leftposition - Next_Leftposition);
                }
                // The right slice runs from just past the inner ')' to the enclosing ')'. From its
                // first '+' or '-' outside brackets onward, it becomes strRestString and is left
                // as it is.
                if (Next_Rightposition - Column_Rightposition > 0)
                {
                    strRightString = expression.Substring(Column_Rightposition, Next_Rightposition - Column_Rightposition);
                    RevisitPosition_E = FixPosition("right", strRightString);
                    if (RevisitPosition_E > 0)
                    {
                        strRightString = expression.Substring(Column_Rightposition, RevisitPosition_E);
                        strRestString = expression.Substring(Column_Rightposition + RevisitPosition_E, Next_Rightposition - Column_Rightposition - RevisitPosition_E);
                    }
                    else
                    {
                        strRightString = expression.Substring(Column_Rightposition, Next_Rightposition - Column_Rightposition);
                    }
                }
                // The character before the factor decides negation. For "G+((A-B)*(C+D))*F", the
                // pair "(C+D)" with factor "(A-B)*" gives "(A-B)*C+(A-B)*D", and the expression
                // becomes "G+((A-B)*C+(A-B)*D)*F".
                strResult = RebuildString(strLeftString, strRightString, strConvert, strRestString, expression[Next_Leftposition - 1] == '-');
                if (Next_Leftposition > 0)
                {
                    strLeftString = expression.Substring(0, Next_Leftposition);
                }
                else
                {
                    strLeftString = "";
                }
                if (Next_Rightposition == expression.Length - 1)
                {
                    // The enclosing group's ')' ends the expression and stays.
                    strRightString = ")";
                }
                else
                {
                    // This keeps the enclosing ')' and everything after it.
                    strRightString = expression.Substring(Next_Rightposition);
                }
                strResult = strLeftString + strResult + strRightString;
                expression = strResult;
            }

        }

        /// <summary>
        /// Multiplies the bracket's content out over the factor on its left or right; negate says
        /// that a minus stands before the factor.
        /// </summary>
        private string RebuildString(string left, string right, string input, string reststring = "", bool negate = false)
        {
            string strResult = string.Empty;
            // When both sides end in '*' or '/', the right side wins because it is checked second;
            // in that case the left factor is still copied onto each term.
            string mark = "none";
            if (left.Length > 0)
            {
                if (left[left.Length - 1] == '*' || left[left.Length - 1] == '/') mark = "left";
            }
            if (right.Length > 0)
            {
                if (right[0] == '*' || right[0] == '/') mark = "right";
            }
            if (input.Length > 0)
            {
                // Nothing can be spread under a division on its left: the bracket stays as it is.
                if (left.Length > 0 && left[left.Length - 1] == '/')
                {
                    return left + "(" + input + ")" + right + reststring;
                }
                // Each minus becomes "+^", so splitting on '+' keeps every term with its sign:
                // "A-B" gives the terms "A" and "^B".
                input = input.Replace("-", "+^");
                // With negate, "A-B" becomes "A+B"; the first term keeps its sign.
                if (negate)
                {
                    // A minus before the bracket or its factor turns the sign of every later term.
                    input = input.Replace("+^", "\u0001").Replace("+", "+^").Replace("\u0001", "+");
                }
                switch (mark)
                {
                    case "left":
                        // RemoveEmptyEntries drops empty pieces, such as the one before a leading
                        // '+'.
                        var splits_left = input.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < splits_left.Length; i++)
                        {
                            var str = splits_left[i];
                            // A trailing * or / on the left is copied onto each term: left "F*"
                            // with input "C+D" gives "F*C+F*D"; a term's '^' goes in front of it.
                            strResult = strResult + (str[0] == '^' ? "^" + left + str.Substring(1) : left + str) + "+";
                        }
                        // Cuts the '+' left after the last term.
                        strResult = strResult.Substring(0, strResult.Length - 1);
                        strResult = strResult + right + reststring;
                        break;
                    case "right":
                        var splits_right = input.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < splits_right.Length; i++)
                        {
                            // For example, left "", right "*C" and content "A+B" give "A*C+B*C".
                            var str = splits_right[i];
                            // A factor on the left as well goes onto each term too.
                            strResult = strResult + (str[0] == '^' ? "^" + left + str.Substring(1) : left + str) + right + "+";
                        }
                        strResult = strResult.Substring(0, strResult.Length - 1);
                        strResult = strResult + reststring;
                        break;
                    default:
                        // With no '*' or '/' beside the bracket, the bracket is simply removed:
                        // "A+(B-C)" gives "A+B-C".
                        strResult = left + input + right + reststring;
                        break;
                }
            }
            // The '^' markers become minus signs again, also one that leads the result.
            return strResult.Replace("+^", "-").Replace('^', '-');
        }

        /// <summary>
        /// For "left" returns the offset just past the last '+' or '-' that starts the factor; for
        /// "right" returns the index of the first '+' or '-' outside any bracket, or 0.
        /// </summary>
        private int FixPosition(string flag, string input)
        {
            int result = 0;
            // A minus splits terms as a plus does; the string keeps its length, so the offset
            // fits the text it was taken from.
            input = input.Replace("-", "+");
            bool bAdjust = false;
            switch (flag)
            {
                case "left":
                    // When a '(' comes after the start and the last '+' lies before the last ')',
                    // only the text before the first '(' is searched, so "A+(B)*" keeps "(B)*" as
                    // the factor at offset 2.
                    if (input.IndexOf("(") > 0)
                    {
                        if (input.LastIndexOf("+") < input.LastIndexOf(")"))
                        {
                            bAdjust = true;
                            input = input.Substring(0, input.IndexOf("("));
                        }
                    }
                    if (input.IndexOf("(") < 0) bAdjust = true;
                    // For "G+" this is 1, raised to 2 below, so the factor starts after the sign.
                    result = input.LastIndexOf("+");
                    // A '+' found only inside brackets is no split point: "(A-B)*" gives 0, so the
                    // factor starts at the beginning.
                    if (result < input.LastIndexOf(")")) result = 0;
                    // A '+' after the last ')' is passed over too.
                    if (bAdjust || result > 0) result++;
                    break;
                case "right":
                    // "*D+E" gives 2, so "*D" is the factor and "+E" the rest; a '+' after the
                    // first '(' counts as inside a bracket and gives 0.
                    result = input.IndexOf("+");
                    if (input.IndexOf("(") >= 0 && result > input.IndexOf("(")) result = 0;
                    break;
            }
            return result;
        }
    }
}
