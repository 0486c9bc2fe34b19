// DapperExtensions stand-in: the predicate tree that 013's DataAccessBase builds from lambdas.
using System.Collections.Generic;

namespace DapperExtensions
{
    public enum Operator
    {
        Eq,
        Gt,
        Ge,
        Lt,
        Le,
        Like
    }

    public enum GroupOperator
    {
        And,
        Or
    }

    public interface IPredicate
    {
    }

    public interface IPredicateGroup : IPredicate
    {
        GroupOperator Operator { get; set; }
        IList<IPredicate> Predicates { get; set; }
    }

    public interface IFieldPredicate : IPredicate
    {
        string PropertyName { get; set; }
        Operator Operator { get; set; }
        bool Not { get; set; }
        object Value { get; set; }
    }

    public class PredicateGroup : IPredicateGroup
    {
        public GroupOperator Operator { get; set; }
        public IList<IPredicate> Predicates { get; set; }
    }

    public class FieldPredicate<T> : IFieldPredicate where T : class
    {
        public string PropertyName { get; set; }
        public Operator Operator { get; set; }
        public bool Not { get; set; }
        public object Value { get; set; }
    }
}
