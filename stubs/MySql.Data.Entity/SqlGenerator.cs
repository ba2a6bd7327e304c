// Part of the stand-in for MySQL Connector/NET's Entity Framework 4 provider: turns EF's store command trees (query,
// insert, update, delete, function) into MariaDB SQL with backquoted identifiers and @-parameters.
// A relational expression becomes a Sel (FROM, WHERE, GROUP BY, ORDER BY, LIMIT, DISTINCT and an element that maps
// each property of its rows to an SQL expression); operators are merged into one SELECT while that keeps the meaning,
// otherwise the SELECT becomes a derived table with columns C1..Cn.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace MySql.Data.Entity
{
    internal sealed class SqlGenerator
    {
        private abstract class Node { }

        private sealed class Leaf : Node
        {
            public readonly string Sql;
            public Leaf(string sql) { Sql = sql; }
        }

        private sealed class Rec : Node
        {
            public readonly List<KeyValuePair<string, Node>> Fields = new List<KeyValuePair<string, Node>>();
            public void Add(string name, Node node) { Fields.Add(new KeyValuePair<string, Node>(name, node)); }
            public Node Get(string name)
            {
                foreach (var f in Fields) if (f.Key == name) return f.Value;
                throw new NotSupportedException("No property " + name + " in the row.");
            }
        }

        private sealed class Sel
        {
            public string From;
            public Node Element;
            public string Where;
            public List<string> GroupBy;
            public string OrderBy;
            public string Limit;
            public string Offset;
            public bool Distinct;
        }

        private readonly MySqlCommand command;
        private readonly Dictionary<string, Node> vars = new Dictionary<string, Node>();
        private bool constantsAsParameters;
        private int aliasCount;

        public SqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree)
                return Render(Rel(((DbQueryCommandTree)tree).Query));
            constantsAsParameters = true;
            if (tree is DbInsertCommandTree) return Insert((DbInsertCommandTree)tree);
            if (tree is DbUpdateCommandTree) return Update((DbUpdateCommandTree)tree);
            if (tree is DbDeleteCommandTree) return Delete((DbDeleteCommandTree)tree);
            if (tree is DbFunctionCommandTree) return Function((DbFunctionCommandTree)tree);
            throw new NotSupportedException("Command tree " + tree.GetType().Name + " is not supported by the MariaDB provider.");
        }

        // ---------------------------------------------------------------- DML

        private string Insert(DbInsertCommandTree tree)
        {
            var table = TableOf(tree.Target);
            var columns = new List<string>();
            var values = new Dictionary<string, string>();
            var valueList = new List<string>();
            foreach (DbSetClause clause in tree.SetClauses)
            {
                var column = ((DbPropertyExpression)clause.Property).Property.Name;
                var value = Scalar(clause.Value);
                columns.Add(Quote(column));
                valueList.Add(value);
                values[column] = value;
            }
            var sql = new StringBuilder();
            sql.Append("INSERT INTO ").Append(table).Append(" (").Append(string.Join(", ", columns)).Append(") VALUES (")
               .Append(string.Join(", ", valueList)).Append(");");
            if (tree.Returning != null)
            {
                var keys = new List<string>();
                foreach (var key in ((EntitySetBase)((DbScanExpression)tree.Target.Expression).Target).ElementType.KeyMembers)
                {
                    string value;
                    keys.Add(table + "." + Quote(key.Name) + " = " + (values.TryGetValue(key.Name, out value) ? value : "LAST_INSERT_ID()"));
                }
                vars[tree.Target.VariableName] = TableElement(tree.Target, table);
                // This WHERE has no row_count() > 0 test, unlike the SELECT that Connector/NET
                // adds after an insert.
                sql.Append("\nSELECT ").Append(SelectList(Eval(tree.Returning), false)).Append(" FROM ").Append(table)
                   .Append(" WHERE ").Append(string.Join(" AND ", keys)).Append(";");
            }
            return sql.ToString();
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var table = TableOf(tree.Target);
            vars[tree.Target.VariableName] = TableElement(tree.Target, table);
            var sets = new List<string>();
            foreach (DbSetClause clause in tree.SetClauses)
                sets.Add(Quote(((DbPropertyExpression)clause.Property).Property.Name) + " = " + Scalar(clause.Value));
            if (sets.Count == 0)
            {
                // Nothing changed in this table (EF still checks that the row exists): a no-op assignment of the key.
                var key = Quote(((EntitySetBase)((DbScanExpression)tree.Target.Expression).Target).ElementType.KeyMembers[0].Name);
                sets.Add(key + " = " + key);
            }
            var where = Scalar(tree.Predicate);
            var sql = "UPDATE " + table + " SET " + string.Join(", ", sets) + " WHERE " + where + ";";
            if (tree.Returning != null)
                sql += "\nSELECT " + SelectList(Eval(tree.Returning), false) + " FROM " + table + " WHERE " + where + ";";
            return sql;
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var table = TableOf(tree.Target);
            vars[tree.Target.VariableName] = TableElement(tree.Target, table);
            return "DELETE FROM " + table + " WHERE " + Scalar(tree.Predicate) + ";";
        }

        private string Function(DbFunctionCommandTree tree)
        {
            var function = tree.EdmFunction;
            MetadataProperty storeName;
            var name = function.MetadataProperties.TryGetValue("StoreFunctionNameAttribute", false, out storeName) && storeName.Value != null
                ? (string)storeName.Value : function.Name;
            return "CALL " + Quote(name) + "(" + string.Join(", ", function.Parameters.Select(p => "@" + p.Name)) + ");";
        }

        private static string TableOf(DbExpressionBinding target)
        {
            return Quote(TableName((EntitySetBase)((DbScanExpression)target.Expression).Target));
        }

        private static Rec TableElement(DbExpressionBinding target, string table)
        {
            var rec = new Rec();
            foreach (var p in ((EntitySetBase)((DbScanExpression)target.Expression).Target).ElementType.Members.OfType<EdmProperty>())
                rec.Add(p.Name, new Leaf(table + "." + Quote(p.Name)));
            return rec;
        }

        // ---------------------------------------------------------------- relational expressions

        private Sel Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                {
                    var set = (EntitySetBase)((DbScanExpression)e).Target;
                    var alias = NewAlias("Extent");
                    MetadataProperty definingQuery;
                    var from = set.MetadataProperties.TryGetValue("DefiningQuery", false, out definingQuery) && definingQuery.Value != null
                        ? "(" + definingQuery.Value + ")" : Quote(TableName(set));
                    var rec = new Rec();
                    foreach (var p in set.ElementType.Members.OfType<EdmProperty>())
                        rec.Add(p.Name, new Leaf(alias + "." + Quote(p.Name)));
                    return new Sel { From = from + " AS " + alias, Element = rec };
                }
                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    var s = Rel(f.Input.Expression);
                    if (s.GroupBy != null || s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s);
                    vars[f.Input.VariableName] = s.Element;
                    var predicate = Scalar(f.Predicate);
                    s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                    return s;
                }
                case DbExpressionKind.Project:
                {
                    var p = (DbProjectExpression)e;
                    var s = Rel(p.Input.Expression);
                    if (s.Distinct) s = Wrap(s);
                    vars[p.Input.VariableName] = s.Element;
                    s.Element = Eval(p.Projection);
                    return s;
                }
                case DbExpressionKind.Sort:
                {
                    var o = (DbSortExpression)e;
                    var s = Rel(o.Input.Expression);
                    if (s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s);
                    vars[o.Input.VariableName] = s.Element;
                    s.OrderBy = OrderBy(o.SortOrder);
                    return s;
                }
                case DbExpressionKind.Skip:
                {
                    var k = (DbSkipExpression)e;
                    var s = Rel(k.Input.Expression);
                    if (s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s);
                    vars[k.Input.VariableName] = s.Element;
                    s.OrderBy = OrderBy(k.SortOrder);
                    s.Offset = Scalar(k.Count);
                    return s;
                }
                case DbExpressionKind.Limit:
                {
                    var l = (DbLimitExpression)e;
                    var s = Rel(l.Argument);
                    if (s.Limit != null) s = Wrap(s);
                    s.Limit = Scalar(l.Limit);
                    return s;
                }
                case DbExpressionKind.Distinct:
                {
                    var s = Rel(((DbDistinctExpression)e).Argument);
                    if (s.Limit != null || s.Offset != null || s.OrderBy != null) s = Wrap(s);
                    s.Distinct = true;
                    return s;
                }
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                {
                    var j = (DbJoinExpression)e;
                    string leftWhere, rightWhere;
                    var left = Joinable(Rel(j.Left.Expression), out leftWhere);
                    var right = Joinable(Rel(j.Right.Expression), out rightWhere);
                    vars[j.Left.VariableName] = left.Element;
                    vars[j.Right.VariableName] = right.Element;
                    var rec = new Rec();
                    rec.Add(j.Left.VariableName, left.Element);
                    rec.Add(j.Right.VariableName, right.Element);
                    var keyword = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " LEFT OUTER JOIN ";
                    var on = Scalar(j.JoinCondition);
                    if (rightWhere != null) on = "(" + on + ") AND (" + rightWhere + ")";
                    return new Sel { From = left.From + keyword + Nested(right.From) + " ON " + on, Element = rec, Where = leftWhere };
                }
                case DbExpressionKind.CrossJoin:
                {
                    var from = new List<string>();
                    var where = new List<string>();
                    var rec = new Rec();
                    foreach (var input in ((DbCrossJoinExpression)e).Inputs)
                    {
                        string inputWhere;
                        var s = Joinable(Rel(input.Expression), out inputWhere);
                        vars[input.VariableName] = s.Element;
                        rec.Add(input.VariableName, s.Element);
                        from.Add(Nested(s.From));
                        if (inputWhere != null) where.Add("(" + inputWhere + ")");
                    }
                    return new Sel { From = string.Join(" CROSS JOIN ", from), Element = rec, Where = where.Count > 0 ? string.Join(" AND ", where) : null };
                }
                case DbExpressionKind.GroupBy:
                {
                    var g = (DbGroupByExpression)e;
                    var s = Rel(g.Input.Expression);
                    if (s.GroupBy != null || s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s);
                    s.OrderBy = null;
                    vars[g.Input.VariableName] = s.Element;
                    vars[g.Input.GroupVariableName] = s.Element;
                    var names = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var rec = new Rec();
                    var keys = new List<string>();
                    int i = 0;
                    foreach (var key in g.Keys)
                    {
                        var sql = Scalar(key);
                        keys.Add(sql);
                        rec.Add(names[i++].Name, new Leaf(sql));
                    }
                    foreach (var aggregate in g.Aggregates)
                        rec.Add(names[i++].Name, new Leaf(Aggregate(aggregate)));
                    s.GroupBy = keys;
                    s.Element = rec;
                    return s;
                }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                {
                    var b = (DbBinaryExpression)e;
                    var left = Rel(b.Left);
                    var right = Rel(b.Right);
                    var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    var alias = NewAlias(e.ExpressionKind.ToString());
                    int n = 0;
                    return new Sel
                    {
                        From = "((" + Render(left) + ")" + op + "(" + Render(right) + ")) AS " + alias,
                        Element = Remap(left.Element, alias, ref n)
                    };
                }
                case DbExpressionKind.NewInstance:
                {
                    // A collection constructor such as { 1 }: one row per element.
                    var args = ((DbNewInstanceExpression)e).Arguments;
                    var alias = NewAlias("SingleRowTable");
                    var s = new Sel { From = "(SELECT 1 AS X) AS " + alias, Element = Eval(args[0]) };
                    if (args.Count == 1) return s;
                    var parts = new List<string>();
                    foreach (var arg in args)
                        parts.Add("(" + Render(new Sel { From = "(SELECT 1 AS X) AS " + NewAlias("SingleRowTable"), Element = Eval(arg) }) + ")");
                    var unionAlias = NewAlias("UnionAll");
                    int n = 0;
                    return new Sel { From = "(" + string.Join(" UNION ALL ", parts) + ") AS " + unionAlias, Element = Remap(s.Element, unionAlias, ref n) };
                }
                default:
                    throw new NotSupportedException("The MariaDB provider does not support " + e.ExpressionKind + " in a query.");
            }
        }

        // A join input that is only filtered (and perhaps sorted, which a join does not keep) joins with its own FROM;
        // its filter moves to the ON clause (right input) or the WHERE (left input). That keeps correlated references
        // out of derived tables, which MariaDB does not allow.
        private Sel Joinable(Sel s, out string where)
        {
            where = null;
            if (s.GroupBy != null || s.Limit != null || s.Offset != null || s.Distinct) return Wrap(s);
            where = s.Where;
            s.Where = null;
            s.OrderBy = null;
            return s;
        }

        private static string Nested(string from)
        {
            return from.Contains(" JOIN ") && !from.StartsWith("(") ? "(" + from + ")" : from;
        }

        private Sel Wrap(Sel s)
        {
            var alias = NewAlias("Project");
            int n = 0;
            return new Sel { From = "(" + Render(s) + ") AS " + alias, Element = Remap(s.Element, alias, ref n) };
        }

        private static Node Remap(Node node, string alias, ref int n)
        {
            var leaf = node as Leaf;
            if (leaf != null) return new Leaf(alias + "." + Quote("C" + (++n)));
            var rec = new Rec();
            foreach (var f in ((Rec)node).Fields) rec.Add(f.Key, Remap(f.Value, alias, ref n));
            return rec;
        }

        private string Render(Sel s)
        {
            var sql = new StringBuilder("SELECT ");
            if (s.Distinct) sql.Append("DISTINCT ");
            sql.Append(SelectList(s.Element, true));
            if (s.From != null) sql.Append("\nFROM ").Append(s.From);
            if (s.Where != null) sql.Append("\nWHERE ").Append(s.Where);
            if (s.GroupBy != null && s.GroupBy.Count > 0) sql.Append("\nGROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy != null) sql.Append("\nORDER BY ").Append(s.OrderBy);
            if (s.Limit != null) sql.Append("\nLIMIT ").Append(s.Limit);
            else if (s.Offset != null) sql.Append("\nLIMIT 18446744073709551615");
            if (s.Offset != null) sql.Append(" OFFSET ").Append(s.Offset);
            return sql.ToString();
        }

        private static string SelectList(Node element, bool named)
        {
            var leaves = new List<string>();
            Leaves(element, leaves);
            if (leaves.Count == 0) return "1 AS " + Quote("C1");
            var list = new StringBuilder();
            for (int i = 0; i < leaves.Count; i++)
            {
                if (i > 0) list.Append(", ");
                list.Append(leaves[i]);
                if (named) list.Append(" AS ").Append(Quote("C" + (i + 1)));
            }
            return list.ToString();
        }

        private static void Leaves(Node node, List<string> leaves)
        {
            var leaf = node as Leaf;
            if (leaf != null) { leaves.Add(leaf.Sql); return; }
            foreach (var f in ((Rec)node).Fields) Leaves(f.Value, leaves);
        }

        private string OrderBy(IList<DbSortClause> clauses)
        {
            return string.Join(", ", clauses.Select(c => Scalar(c.Expression) + (c.Ascending ? " ASC" : " DESC")));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var f = aggregate as DbFunctionAggregate;
            if (f == null) throw new NotSupportedException("The MariaDB provider supports only function aggregates.");
            string name;
            switch (f.Function.Name)
            {
                case "Count": case "BigCount": name = "COUNT"; break;
                case "Max": name = "MAX"; break;
                case "Min": name = "MIN"; break;
                case "Sum": name = "SUM"; break;
                case "Avg": name = "AVG"; break;
                case "StDev": name = "STDDEV_SAMP"; break;
                case "StDevP": name = "STDDEV_POP"; break;
                case "Var": name = "VAR_SAMP"; break;
                case "VarP": name = "VAR_POP"; break;
                default: throw new NotSupportedException("Aggregate " + f.Function.Name + " is not supported by the MariaDB provider.");
            }
            return name + "(" + (f.Distinct ? "DISTINCT " : "") + string.Join(", ", f.Arguments.Select(Scalar)) + ")";
        }

        // ---------------------------------------------------------------- scalar expressions

        private string Scalar(DbExpression e)
        {
            var node = Eval(e);
            var leaf = node as Leaf;
            if (leaf != null) return leaf.Sql;
            var leaves = new List<string>();
            Leaves(node, leaves);
            if (leaves.Count == 1) return leaves[0];
            throw new NotSupportedException("A row value cannot be used as a scalar by the MariaDB provider.");
        }

        private Node Eval(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    return vars[((DbVariableReferenceExpression)e).VariableName];
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    var instance = Eval(p.Instance) as Rec;
                    if (instance == null) throw new NotSupportedException("Property " + p.Property.Name + " of a scalar.");
                    return instance.Get(p.Property.Name);
                }
                case DbExpressionKind.NewInstance:
                {
                    var n = (DbNewInstanceExpression)e;
                    var structural = n.ResultType.EdmType as StructuralType;
                    if (structural == null) throw new NotSupportedException("The MariaDB provider cannot build " + n.ResultType.EdmType.Name + " in a row.");
                    var rec = new Rec();
                    var members = structural.Members.OfType<EdmMember>().Where(m => m is EdmProperty).ToList();
                    for (int i = 0; i < n.Arguments.Count; i++) rec.Add(members[i].Name, Eval(n.Arguments[i]));
                    return rec;
                }
                case DbExpressionKind.Null:
                    return NullOf(e.ResultType);
                case DbExpressionKind.Constant:
                    return new Leaf(Constant((DbConstantExpression)e));
                case DbExpressionKind.ParameterReference:
                    return new Leaf("@" + ((DbParameterReferenceExpression)e).ParameterName);
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Plus: return Arithmetic(e, " + ");
                case DbExpressionKind.Minus: return Arithmetic(e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
                case DbExpressionKind.Divide: return Arithmetic(e, IsInteger(e.ResultType) ? " DIV " : " / ");
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return new Leaf("(-(" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + "))");
                case DbExpressionKind.Not:
                    return new Leaf("(NOT (" + Scalar(((DbNotExpression)e).Argument) + "))");
                case DbExpressionKind.IsNull:
                {
                    var arg = Eval(((DbIsNullExpression)e).Argument);
                    var leaves = new List<string>();
                    Leaves(arg, leaves);
                    return new Leaf("(" + string.Join(" AND ", leaves.Select(l => l + " IS NULL")) + ")");
                }
                case DbExpressionKind.Like:
                {
                    var like = (DbLikeExpression)e;
                    var sql = "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern);
                    if (like.Escape.ExpressionKind != DbExpressionKind.Null) sql += " ESCAPE " + Scalar(like.Escape);
                    return new Leaf(sql + ")");
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    var sql = new StringBuilder("(CASE");
                    for (int i = 0; i < c.When.Count; i++)
                        sql.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Scalar(c.Then[i]));
                    sql.Append(" ELSE ").Append(Scalar(c.Else)).Append(" END)");
                    return new Leaf(sql.ToString());
                }
                case DbExpressionKind.Cast:
                {
                    var c = (DbCastExpression)e;
                    return new Leaf("CAST(" + Scalar(c.Argument) + " AS " + CastType(c.ResultType) + ")");
                }
                case DbExpressionKind.Function:
                    return new Leaf(Function((DbFunctionExpression)e));
                case DbExpressionKind.Element:
                {
                    var s = Rel(((DbElementExpression)e).Argument);
                    return new Leaf("(" + Render(s) + ")");
                }
                case DbExpressionKind.IsEmpty:
                    return new Leaf("(NOT EXISTS (" + Render(Rel(((DbIsEmptyExpression)e).Argument)) + "))");
                case DbExpressionKind.Any:
                case DbExpressionKind.All:
                {
                    var q = (DbQuantifierExpression)e;
                    var s = Rel(q.Input.Expression);
                    if (s.GroupBy != null || s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s);
                    vars[q.Input.VariableName] = s.Element;
                    var predicate = Scalar(q.Predicate);
                    if (e.ExpressionKind == DbExpressionKind.All) predicate = "NOT (" + predicate + ")";
                    s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                    var exists = "EXISTS (" + Render(s) + ")";
                    return new Leaf(e.ExpressionKind == DbExpressionKind.All ? "(NOT " + exists + ")" : exists);
                }
                default:
                    if (e.ResultType.EdmType is CollectionType) throw new NotSupportedException("Nested collections are not supported by the MariaDB provider.");
                    throw new NotSupportedException("The MariaDB provider does not support " + e.ExpressionKind + " in an expression.");
            }
        }

        private Node NullOf(TypeUsage type)
        {
            var structural = type.EdmType as StructuralType;
            if (structural == null) return new Leaf("NULL");
            var rec = new Rec();
            foreach (var p in structural.Members.OfType<EdmProperty>()) rec.Add(p.Name, NullOf(p.TypeUsage));
            return rec;
        }

        private Node Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return new Leaf("(" + Scalar(b.Left) + op + Scalar(b.Right) + ")");
        }

        private Node Arithmetic(DbExpression e, string op)
        {
            var args = ((DbArithmeticExpression)e).Arguments;
            return new Leaf("(" + Scalar(args[0]) + op + Scalar(args[1]) + ")");
        }

        private static bool IsInteger(TypeUsage type)
        {
            var p = type.EdmType as PrimitiveType;
            if (p == null) return false;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32: case PrimitiveTypeKind.Int64: return true;
                default: return false;
            }
        }

        private static string CastType(TypeUsage type)
        {
            var p = type.EdmType as PrimitiveType;
            if (p == null) throw new NotSupportedException("Cast to " + type.EdmType.Name + ".");
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32: case PrimitiveTypeKind.Int64: return "SIGNED";
                case PrimitiveTypeKind.Byte: return "UNSIGNED";
                case PrimitiveTypeKind.Decimal:
                {
                    Facet precision, scale;
                    if (type.Facets.TryGetValue("Precision", false, out precision) && !precision.IsUnbounded && precision.Value != null &&
                        type.Facets.TryGetValue("Scale", false, out scale) && !scale.IsUnbounded && scale.Value != null)
                        return "DECIMAL(" + precision.Value + ", " + scale.Value + ")";
                    return "DECIMAL(38, 10)";
                }
                case PrimitiveTypeKind.Single: case PrimitiveTypeKind.Double: return "DOUBLE";
                case PrimitiveTypeKind.DateTime: return "DATETIME(6)";
                case PrimitiveTypeKind.Time: return "TIME(6)";
                case PrimitiveTypeKind.String: return "CHAR";
                case PrimitiveTypeKind.Guid: return "CHAR(36)";
                case PrimitiveTypeKind.Binary: return "BINARY";
                default: throw new NotSupportedException("Cast to " + p.PrimitiveTypeKind + ".");
            }
        }

        private string Function(DbFunctionExpression e)
        {
            var f = e.Function;
            var args = e.Arguments.Select(Scalar).ToList();
            if (f.NamespaceName != "Edm")
            {
                MetadataProperty builtIn;
                bool isBuiltIn = f.MetadataProperties.TryGetValue("BuiltInAttribute", false, out builtIn) && builtIn.Value is bool && (bool)builtIn.Value;
                return (isBuiltIn ? f.Name.ToUpperInvariant() : Quote(f.Name)) + "(" + string.Join(", ", args) + ")";
            }
            switch (f.Name)
            {
                case "Contains": return "(LOCATE(" + args[1] + ", " + args[0] + ") > 0)";
                case "StartsWith": return "(LOCATE(" + args[1] + ", " + args[0] + ") = 1)";
                case "EndsWith": return "(RIGHT(" + args[0] + ", CHAR_LENGTH(" + args[1] + ")) = " + args[1] + ")";
                case "IndexOf": return "LOCATE(" + args[0] + ", " + args[1] + ")";
                case "Length": return "CHAR_LENGTH(" + args[0] + ")";
                case "ToLower": return "LOWER(" + args[0] + ")";
                case "ToUpper": return "UPPER(" + args[0] + ")";
                case "Trim": return "TRIM(" + args[0] + ")";
                case "LTrim": return "LTRIM(" + args[0] + ")";
                case "RTrim": return "RTRIM(" + args[0] + ")";
                case "Substring": return "SUBSTRING(" + args[0] + ", " + args[1] + ", " + args[2] + ")";
                case "Left": return "LEFT(" + args[0] + ", " + args[1] + ")";
                case "Right": return "RIGHT(" + args[0] + ", " + args[1] + ")";
                case "Replace": return "REPLACE(" + args[0] + ", " + args[1] + ", " + args[2] + ")";
                case "Reverse": return "REVERSE(" + args[0] + ")";
                case "Concat": return "CONCAT(" + args[0] + ", " + args[1] + ")";
                case "Year": case "Month": case "Day": case "Hour": case "Minute": case "Second": case "DayOfYear":
                    return f.Name.ToUpperInvariant() + "(" + args[0] + ")";
                case "Millisecond": return "(MICROSECOND(" + args[0] + ") DIV 1000)";
                case "CurrentDateTime": return "NOW(6)";
                case "CurrentUtcDateTime": return "UTC_TIMESTAMP(6)";
                case "TruncateTime": return "DATE(" + args[0] + ")";
                case "AddYears": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " YEAR)";
                case "AddMonths": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " MONTH)";
                case "AddDays": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " DAY)";
                case "AddHours": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " HOUR)";
                case "AddMinutes": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " MINUTE)";
                case "AddSeconds": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " SECOND)";
                case "DiffDays": return "DATEDIFF(" + args[1] + ", " + args[0] + ")";
                case "Abs": return "ABS(" + args[0] + ")";
                case "Ceiling": return "CEILING(" + args[0] + ")";
                case "Floor": return "FLOOR(" + args[0] + ")";
                case "Round": return "ROUND(" + args[0] + (args.Count > 1 ? ", " + args[1] : "") + ")";
                case "Truncate": return "TRUNCATE(" + args[0] + ", " + args[1] + ")";
                case "Power": return "POW(" + args[0] + ", " + args[1] + ")";
                case "BitwiseAnd": return "(" + args[0] + " & " + args[1] + ")";
                case "BitwiseOr": return "(" + args[0] + " | " + args[1] + ")";
                case "BitwiseXor": return "(" + args[0] + " ^ " + args[1] + ")";
                case "BitwiseNot": return "(~" + args[0] + ")";
                case "NewGuid": return "UUID()";
                default: throw new NotSupportedException("Function Edm." + f.Name + " is not supported by the MariaDB provider.");
            }
        }

        private string Constant(DbConstantExpression e)
        {
            var value = e.Value;
            if (constantsAsParameters)
            {
                var parameter = CreateParameter("p" + command.Parameters.Count, e.ResultType, value);
                command.Parameters.Add(parameter);
                return "@" + parameter.ParameterName;
            }
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string) return "'" + ((string)value).Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (value is DateTime) return "CAST('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "' AS DATETIME(6))";
            if (value is TimeSpan) return "CAST('" + ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture) + "' AS TIME(6))";
            if (value is Guid) return "'" + value + "'";
            if (value is byte[]) return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static MySqlParameter CreateParameter(string name, TypeUsage type, object value)
        {
            var parameter = new MySqlParameter { ParameterName = name, Value = value ?? DBNull.Value };
            var primitive = type.EdmType as PrimitiveType;
            if (primitive != null)
            {
                switch (primitive.PrimitiveTypeKind)
                {
                    case PrimitiveTypeKind.Boolean: parameter.DbType = DbType.Boolean; break;
                    case PrimitiveTypeKind.Byte: parameter.DbType = DbType.Byte; break;
                    case PrimitiveTypeKind.SByte: parameter.DbType = DbType.SByte; break;
                    case PrimitiveTypeKind.Int16: parameter.DbType = DbType.Int16; break;
                    case PrimitiveTypeKind.Int32: parameter.DbType = DbType.Int32; break;
                    case PrimitiveTypeKind.Int64: parameter.DbType = DbType.Int64; break;
                    case PrimitiveTypeKind.Single: parameter.DbType = DbType.Single; break;
                    case PrimitiveTypeKind.Double: parameter.DbType = DbType.Double; break;
                    case PrimitiveTypeKind.Decimal: parameter.DbType = DbType.Decimal; break;
                    case PrimitiveTypeKind.DateTime: parameter.DbType = DbType.DateTime; break;
                    case PrimitiveTypeKind.Time: parameter.DbType = DbType.Time; break;
                    case PrimitiveTypeKind.Guid: parameter.DbType = DbType.Guid; break;
                    case PrimitiveTypeKind.String: parameter.DbType = DbType.String; break;
                    case PrimitiveTypeKind.Binary: parameter.DbType = DbType.Binary; break;
                }
            }
            return parameter;
        }

        // ---------------------------------------------------------------- names

        private string NewAlias(string prefix)
        {
            return Quote(prefix + (++aliasCount));
        }

        private static string TableName(EntitySetBase set)
        {
            MetadataProperty table;
            return set.MetadataProperties.TryGetValue("Table", false, out table) && table.Value != null ? (string)table.Value : set.Name;
        }

        internal static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
