#region

using System.Collections;

#endregion

namespace Ethos.Entities.Query
{
    public class Formula
    {
        private ArrayList members;

        public Formula()
        {
            members = new ArrayList();
        }

        public void Reset()
        {
            members.Clear();
        }

        /// <summary>
        /// Implementation of GetEnumerator for iteration over the formula members
        /// </summary>
        /// <returns>An enumerator object</returns>
        public IEnumerator GetEnumerator()
        {
            return members.GetEnumerator();
        }

        /// <summary>
        /// Adds a new member to the esisting ones
        /// </summary>
        /// <param name="m">The new member</param>
        public void AddMember(FormulaMember m)
        {
            members.Add(m);
        }

        /// <summary>
        /// Delete a member at position i
        /// </summary>
        /// <param name="i">The position, indexing from 0</param>
        public void RemoveMemberAt(int i)
        {
            members.RemoveAt(i);
        }

        public FormulaMember GetMember(int i)
        {
            return (FormulaMember) members[i];
        }

        /// <summary>
        /// Replace a member by another
        /// </summary>
        /// <param name="i">The position of the existing member, indexing from zero</param>
        /// <param name="aMember">The new member</param>
        public void UpdateMemberAt(int i, FormulaMember aMember)
        {
            // Remove then insert at the same index keeps the order of the other members. The index
            // must already exist.
            members.RemoveAt(i);
            members.Insert(i, aMember);
        }

        /// <summary>
        /// Check that the user built the formula correctly using brackets.
        /// Expected conditions : all opening brackets have their closing counterpart
        /// </summary>
        /// <returns>True if everything is OK, false otherwise</returns>
        public bool CheckBrackets()
        {
            // A running count; a bracket closed before it opens, as in ") a (", is refused.
            int totalBrackets = 0;
            foreach (FormulaMember member in members)
            {
                if (Operator.BRACKET_LEFT == member.Bracket)
                    totalBrackets++;
                if (Operator.BRACKET_RIGHT == member.Bracket)
                    totalBrackets--;
                if (totalBrackets < 0)
                    return false;
            }

            return (0 == totalBrackets);
        }

        /// <summary>
        /// Check if the entity verifies the formula's test or not
        /// </summary>
        /// <param name="entity">The entity we test</param>
        /// <returns>True if the test is OK, false otherwise</returns>
        public bool Evaluate(object entity)
        {
            // eval holds one running result per bracket depth, and preop holds the operator that
            // joins each bracketed group to the level outside it. Slot 0 is the top level and
            // always stays in both lists.
            ArrayList eval = new ArrayList();
            ArrayList preop = new ArrayList();
            FormulaMember member;
            int bracket = 0;
            int j = 0;

            // The top level starts at true so that the first member, which is always ANDed in,
            // decides the result alone.
            eval.Add(true);
            preop.Add(Operator.PREOP_AND);

            // A group's slots are popped from eval and preop when it closes, so a later bracket at
            // the same depth starts afresh. Each member is evaluated against the entity in turn,
            // with no short-circuit.
            for (j = 0; j < members.Count; j++)
            {
                member = (FormulaMember) members[j];
                // A member that opens a bracket pushes a new level seeded with true. Its own Preop
                // joins the whole group to the outer level, so inside the group it is combined
                // with AND.
                bool opensBracket = (member.Bracket == Operator.BRACKET_LEFT);

                if (opensBracket)
                {
                    bracket++;
                    eval.Add(true);
                    preop.Add(member.Preop);
                }

                // The first member is always ANDed, whatever its Preop, because the seed of true
                // must not absorb an OR. For example, "a OR b" with a false gives true && false,
                // not true || false.
                if ((member.Preop == Operator.PREOP_AND) || (j == 0) || opensBracket)
                {
                    eval[bracket] = (bool) eval[bracket] && member.Evaluate(entity);
                }
                if ((member.Preop == Operator.PREOP_OR) && (j > 0) && !opensBracket)
                {
                    eval[bracket] = (bool) eval[bracket] || member.Evaluate(entity);
                }

                // A closing member is first folded into its own level, then that level is merged
                // into the one below it using the preop saved when the group opened. With
                // unbalanced brackets, bracket can go below zero and the index lookup throws, so
                // CheckBrackets should pass first.
                if (member.Bracket == Operator.BRACKET_RIGHT)
                {
                    if ((int) preop[bracket] == Operator.PREOP_AND)
                    {
                        eval[bracket - 1] = (bool) eval[bracket - 1] && (bool) eval[bracket];
                    }
                    if ((int) preop[bracket] == Operator.PREOP_OR)
                    {
                        eval[bracket - 1] = (bool) eval[bracket - 1] || (bool) eval[bracket];
                    }
                    eval.RemoveAt(bracket);
                    preop.RemoveAt(bracket);
                    bracket--;
                }
            }

            // eval[0] is true when there are no members, so an empty formula matches every entity.
            return (bool) eval[0];
        }
    }

    public class FormulaMember
    {
        private long m_meta;
        private int m_operator;
        private int m_preop;
        private int m_bracket;
        private object m_value;
        private string m_text;

        public FormulaMember(long iMeta, int iOperator, object iValue, string iText)
        {
            m_preop = Operator.PREOP_AND;
            m_bracket = Operator.BRACKET_NONE;
            m_meta = iMeta;
            m_operator = iOperator;
            m_value = iValue;
            m_text = iText;
        }

        public int Preop
        {
            get { return m_preop; }
            set { m_preop = value; }
        }

        public long Meta
        {
            get { return m_meta; }
        }

        public int Bracket
        {
            get { return m_bracket; }
            set { m_bracket = value; }
        }

        public int Op
        {
            get { return m_operator; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public object Value
        {
            get { return m_value; }
        }

        public bool Evaluate(object entity)
        {
            // An unknown operator matches everything.
            bool res = true;

            switch (m_operator)
            {
                case Operator.OP_EQUALS:
                    // A DT_STRING field is compared as text against a DOS-style wildcard pattern,
                    // case-insensitive. Any other type is compared as a long, so m_value must hold
                    // a boxed long or the cast throws.
                    if (Ethos.Meta.GetDataType(m_meta) == MetaInfo.DT_STRING)
                    {
                        res = System.Text.RegularExpressions.Regex.IsMatch(
                            Ethos.Meta.GetStringFromMeta(m_meta, entity),
                            Commons.Utils.GetNETRegexpFromDOSRegexp(m_value.ToString()),
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        res = (Ethos.Meta.GetLongFromMeta(m_meta, entity) == (long) m_value);
                    }
                    break;
                case Operator.OP_NOT_EQUALS:
                    if (Ethos.Meta.GetDataType(m_meta) == MetaInfo.DT_STRING)
                    {
                        res = !System.Text.RegularExpressions.Regex.IsMatch(
                            Ethos.Meta.GetStringFromMeta(m_meta, entity),
                            Commons.Utils.GetNETRegexpFromDOSRegexp(m_value.ToString()),
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        res = !(Ethos.Meta.GetLongFromMeta(m_meta, entity) == (long) m_value);
                    }
                    break;
                case Operator.OP_AFTER:
                    // The threshold is parsed as a long from the value's text, so text that is not
                    // a number throws.
                    res = (Ethos.Meta.GetLongFromMeta(m_meta, entity) > long.Parse(m_value.ToString()));
                    break;
                case Operator.OP_BEFORE:
                    res = (Ethos.Meta.GetLongFromMeta(m_meta, entity) < long.Parse(m_value.ToString()));
                    break;
                default:
                    break;
            }

            return (res);
        }
    }

    public class Operator
    {
        public const int OP_EQUALS = 0;
        public const int OP_NOT_EQUALS = 1;
        public const int OP_AFTER = 2;
        public const int OP_BEFORE = 3;
        public const int PREOP_AND = 0;
        public const int PREOP_OR = 1;
        public const int BRACKET_NONE = 0;
        public const int BRACKET_LEFT = 1;
        public const int BRACKET_RIGHT = 2;

        private static Hashtable operators;

        public int ID;
        public string Label;
        public string ShortLabel;

        public Operator(int ID, string Label, string ShortLabel)
        {
            this.ID = ID;
            this.Label = Label;
            this.ShortLabel = ShortLabel;
        }

        private static void Init()
        {
            operators = new Hashtable();
            operators.Add(Operator.OP_EQUALS, new Operator(Operator.OP_EQUALS, "equals", "="));
            operators.Add(Operator.OP_NOT_EQUALS, new Operator(Operator.OP_NOT_EQUALS, "not equals", "!="));
            operators.Add(Operator.OP_AFTER, new Operator(Operator.OP_AFTER, "after", ">"));
            operators.Add(Operator.OP_BEFORE, new Operator(Operator.OP_BEFORE, "before", "<"));
        }

        /// <summary>
        /// The table is built lazily on first lookup. An unknown ID gives null and the cast's
        /// member access throws.
        /// </summary>
        public static string GetLabel(int ID)
        {
            if (operators == null)
                Init();
            return ((Operator) operators[ID]).Label;
        }

        public static string GetShortLabel(int ID)
        {
            if (operators == null)
                Init();
            return ((Operator) operators[ID]).ShortLabel;
        }

        /// <summary>
        /// Unknown bracket IDs leave the label unchanged, just like BRACKET_NONE.
        /// </summary>
        public static string AddBracket(string label, int ID)
        {
            switch (ID)
            {
                case BRACKET_NONE:
                    return label;
                case BRACKET_LEFT:
                    return "( " + label;
                case BRACKET_RIGHT:
                    return label + " )";
                default:
                    return label;
            }
        }
    }
}
