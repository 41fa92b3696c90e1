// Part of the stand-in for the object-relational framework: a parser and evaluator of Entity SQL over the store.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.EntityClient
{
    internal delegate object Expression(Scope scope);

    /// <summary>
    /// What an expression sees: the store, its default container, the parameters, the names bound by FROM, and in a grouped query the group's rows.
    /// </summary>
    internal class Scope
    {
        internal Store Store;
        internal string Container;
        internal IDictionary<string, object> Parameters;
        internal Dictionary<string, object> Names = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal List<Scope> Group;

        internal Scope With(string name, object value)
        {
            var scope = new Scope { Store = Store, Container = Container, Parameters = Parameters, Names = new Dictionary<string, object>(Names, StringComparer.OrdinalIgnoreCase) };
            if (name != null)
                scope.Names[name] = value;
            return scope;
        }
    }

    internal class EntitySql
    {
        static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\d+(?:\.\d+)?|@?\w+|[<>]=|<>|\S");
        static readonly string[] Operators = { "=", "<>", "<", ">", "<=", ">=" };

        readonly List<string> tokens;
        int position;

        EntitySql(string text)
        {
            tokens = Token.Matches(text).Cast<Match>().Select(m => m.Value).ToList();
        }

        internal static List<object> Execute(string text, Store store, string container, IDictionary<string, object> parameters)
        {
            var parser = new EntitySql(text);
            Expression query = parser.Query();
            // Errors come as SyntaxErrorException here, while the framework reports Entity SQL
            // errors as EntitySqlException.
            if (parser.position < parser.tokens.Count)
                throw new SyntaxErrorException("Unexpected '" + parser.Peek + "' in: " + text);
            return Items(query(new Scope { Store = store, Container = container, Parameters = parameters }));
        }

        internal static List<object> Items(object value)
        {
            var items = value as IEnumerable<object>;
            return items != null ? items.ToList() : value == null ? new List<object>() : new List<object> { value };
        }

        string Peek
        {
            get { return position < tokens.Count ? tokens[position] : ""; }
        }

        string Next()
        {
            if (position == tokens.Count)
                throw new SyntaxErrorException("Unexpected end of the query.");
            return tokens[position++];
        }

        bool Accept(string token)
        {
            if (!string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
                return false;
            position++;
            return true;
        }

        void Expect(string token)
        {
            if (!Accept(token))
                throw new SyntaxErrorException("'" + token + "' expected instead of '" + Peek + "'.");
        }

        Expression Query()
        {
            if (!Accept("SELECT"))
                return Expr();
            bool value = Accept("VALUE");
            var items = new List<Expression>();
            var names = new List<string>();
            do
            {
                int start = position;
                items.Add(Expr());
                bool path = tokens.Skip(start).Take(position - start).All(t => t == "." || char.IsLetter(t[0]));
                names.Add(Accept("AS") ? Next() : path ? tokens[position - 1] : "C" + items.Count);
            }
            while (Accept(","));

            Expect("FROM");
            var sources = new List<KeyValuePair<string, Expression>> { Source() };
            while (Accept("CROSS"))
            {
                Expect("APPLY");
                sources.Add(Source());
            }
            Expression where = Accept("WHERE") ? Expr() : null;
            Expression groupKey = null, order = null;
            string groupName = null;
            if (Accept("GROUP"))
            {
                Expect("BY");
                groupKey = Expr();
                if (Accept("AS"))
                    groupName = Next();
            }
            if (Accept("ORDER"))
            {
                Expect("BY");
                // Takes a single key with no ASC or DESC, so ordering is always ascending on one
                // expression, while Entity SQL accepts several keys, each with a direction.
                order = Expr();
            }

            string[] columns = names.ToArray();
            return scope =>
            {
                var rows = new List<Scope> { scope };
                foreach (var source in sources)
                    rows = rows.SelectMany(row => Items(source.Value(row)).Select(item => row.With(source.Key, item))).ToList();
                if (where != null)
                    rows = rows.Where(row => true.Equals(where(row))).ToList();
                if (groupKey != null)
                {
                    // Within a group, an expression other than an aggregate is the group's key, so the group's first row gives it.
                    rows = rows.GroupBy(row => groupKey(row)).Select(g =>
                    {
                        Scope first = g.First().With(groupName, g.Key);
                        first.Group = g.ToList();
                        return first;
                    }).ToList();
                }
                if (order != null)
                    rows = rows.OrderBy(row => order(row), Comparer<object>.Create(Compare)).ToList();
                if (value)
                    return rows.Select(row => items[0](row)).ToList();
                return rows.Select(row => (object)new Record(columns, items.Select(item => item(row)).ToArray(), null)).ToList();
            };
        }

        KeyValuePair<string, Expression> Source()
        {
            Expression source = Expr();
            Expect("AS");
            return new KeyValuePair<string, Expression>(Next(), source);
        }

        Expression Expr()
        {
            Expression left = Operand();
            if (Accept("IS"))
            {
                Expect("OF");
                Expect("(");
                string type = Name();
                Expect(")");
                return scope =>
                {
                    var row = left(scope) as Row;
                    return row != null && row.Type.IsA(scope.Store.Workspace.Type(type));
                };
            }
            // Only the six comparisons in Operators join two operands, with no AND, OR, NOT or
            // arithmetic, all of which Entity SQL has.
            string op = Peek;
            if (!Operators.Contains(op))
                return left;
            position++;
            Expression right = Operand();
            return scope =>
            {
                object a = left(scope), b = right(scope);
                if (a == null || b == null)
                    return false;
                int c = Compare(a, b);
                switch (op)
                {
                    case "=": return c == 0;
                    case "<>": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    default: return c >= 0;
                }
            };
        }

        Expression Operand()
        {
            string token = Next();
            Expression operand;
            if (token == "(")
            {
                operand = Query();
                Expect(")");
            }
            else if (token[0] == '\'')
            {
                string text = token.Substring(1, token.Length - 2).Replace("''", "'");
                operand = scope => text;
            }
            else if (char.IsDigit(token[0]))
            {
                decimal number = decimal.Parse(token, CultureInfo.InvariantCulture);
                operand = scope => number;
            }
            else if (token[0] == '@')
            {
                string name = token.Substring(1);
                operand = scope => scope.Parameters[name];
            }
            else
            {
                position--;
                string name = Name();
                if (Peek != "(")
                    return Path(name.Split('.'));
                operand = Function(name);
            }
            while (Accept("."))
            {
                string name = Next();
                Expression inner = operand;
                operand = scope => scope.Store.Member(inner(scope), name);
            }
            return operand;
        }

        string Name()
        {
            string name = Next();
            while (Accept("."))
                name += "." + Next();
            return name;
        }

        /// <summary>
        /// A name that is no alias starts with an entity set, Container.Set or a Set of the default container.
        /// </summary>
        static Expression Path(string[] names)
        {
            return scope =>
            {
                object value;
                int i = 1;
                if (!scope.Names.TryGetValue(names[0], out value))
                {
                    if (names.Length > 1 && string.Equals(names[0], scope.Store.Workspace.Container, StringComparison.OrdinalIgnoreCase))
                        i = 2;
                    else if (!string.Equals(scope.Container, scope.Store.Workspace.Container, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException("'" + names[0] + "' is no alias, and no default container holds it as a set.");
                    value = scope.Store.Rows(names[i - 1]);
                }
                for (; i < names.Length; i++)
                    value = scope.Store.Member(value, names[i]);
                return value;
            };
        }

        Expression Function(string name)
        {
            Expect("(");
            Expression argument = Expr();
            if (string.Equals(name, "NAVIGATE", StringComparison.OrdinalIgnoreCase))
            {
                Expect(",");
                string association = Name();
                Expect(")");
                return scope => scope.Store.Navigate(argument(scope), association);
            }
            Expect(")");
            switch (name.ToUpperInvariant())
            {
                // DEREF passes its argument through unchanged here, while in Entity SQL it turns a
                // REF into the entity it points to.
                case "DEREF":
                    return argument;
                case "SQLSERVER.AVG":
                    return scope =>
                    {
                        List<decimal> values = Over(scope, argument).Select(v => Convert.ToDecimal(v)).ToList();
                        return values.Count == 0 ? null : (object)values.Average();
                    };
                case "SQLSERVER.COUNT":
                    return scope => Over(scope, argument).Count();
            }
            // Any other function name fails here, though Entity SQL and the store provider offer
            // many more.
            throw new SyntaxErrorException("Unknown function " + name + ".");
        }

        static IEnumerable<object> Over(Scope scope, Expression argument)
        {
            if (scope.Group == null)
                throw new EvaluateException("An aggregate needs GROUP BY.");
            return scope.Group.Select(row => argument(row)).Where(value => value != null);
        }

        static bool IsNumber(object value)
        {
            TypeCode code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        /// <summary>
        /// Null sorts first; numbers compare as decimals, strings without regard to case.
        /// </summary>
        static int Compare(object a, object b)
        {
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            if (a is string && b is string)
                return StringComparer.OrdinalIgnoreCase.Compare(a, b);
            return Equals(a, b) ? 0 : Comparer.Default.Compare(a, b);
        }
    }
}
