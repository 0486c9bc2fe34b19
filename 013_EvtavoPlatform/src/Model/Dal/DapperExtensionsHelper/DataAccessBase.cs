/*
 * Provides a generic data-access layer for DBBaseModel entities on top of DapperExtensions,
 * covering insert, update, delete, count and select. Every public method passes a lambda to a
 * SQLQueryOREexecute overload. That overload gets an IDatabase from SqlBaseFixture using
 * SQLConnectString, unless one is passed in, and runs the lambda under a static lock. The
 * predicate overloads first turn a C# lambda such as x => x.Age > 18 && x.Name.Contains("a") into
 * a DapperExtensions IPredicateGroup through the nested PredicateConverter. That class walks the
 * expression tree and evaluates captured values by compiling them. SQLConnectString must be set
 * before the first call, because every overload reads it when no database is supplied.
 */
using Dapper;
using DapperExtensions;
using Evtavo.Platform.Source.DBModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper
{
    public abstract class DataAccessBase<Model> where Model:DBBaseModel,new()
    {
    /// <summary>
    /// Read on every call that gets a database from the fixture; nothing here gives it a default.
    /// </summary>
    public string SQLConnectString { get; set; }
        #region 构造函数
        protected DataAccessBase()
        {
        }
        #endregion

        #region Fields
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so all
        /// DataAccessBase&lt;A&gt; instances share one lock. DataAccessBase&lt;A&gt; and
        /// DataAccessBase&lt;B&gt; never block each other.
        /// </summary>
        private static readonly object LockObj = new object();//锁

        /// <summary>
        /// Called afresh by each SQLQueryOREexecute overload that received no database; the handler
        /// works on whatever instance the fixture returns.
        /// </summary>
        private IDatabase GetIDatabase()
        {
            var dataBase = SqlBaseFixture.GetInstance(SQLConnectString).GetSqliteDatabase();
            return dataBase;
        }

        //执行
    private void SQLQueryOREexecute(Action<IDatabase> handler, IDatabase database = null)
        {
            try
            {
                // The lock covers both getting the database and running the handler, so calls for
                // one Model type run one at a time. A null handler still fetches a database and
                // then does nothing.
                lock (LockObj)
                {
                    if (database == null)
                    { database = GetIDatabase(); }
                    if (handler != null)
                        handler(database);
                }
            }
            catch (Exception ex)
            {
                throw ex;
             }
        }

    /// <summary>
    /// Returns the handler's result, or default(Result) when the handler is null: for example 0 for
    /// int and null for a list.
    /// </summary>
    private Result SQLQueryOREexecute<Result>(Func<IDatabase, Result> handler
      , IDatabase database = null)
    {
      try
      {
        var result = default(Result);
        lock (LockObj)
        {
                    if(database==null)
                   {database= GetIDatabase(); }
          if (handler != null)
            result = handler(database);
        }
        return result;
      }
      catch (Exception ex)
      {
        var strSISsql = SqlMapper.GetCachedSQLCount();
        var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        throw ex;
      }

    }


    /// <summary>
    /// Converts the lambda into a predicate group inside the lock. Unsupported expression shapes
    /// throw NotImplementedException from the converter before any SQL runs.
    /// </summary>
    private Result SQLQueryOREexecute<Result>(Expression<Func<Model, bool>> predicate
      , Func<IDatabase, IPredicateGroup, Result> handler, IDatabase database = null)
    {
      try
      {
        var result = default(Result);
        lock (LockObj)
        {
                    if(database==null)
                   {database= GetIDatabase(); }
          if (handler != null)
          {
            var predicateInfo = PredicateConverter.FromExpression(predicate);
            result = handler(database, predicateInfo);
          }
        }
        var strSISsql = SqlMapper.GetCachedSQLCount();
        var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        return result;
      }
      catch (Exception ex)
      {
        var strSISsql = SqlMapper.GetCachedSQLCount();
        var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        throw ex;
      }

    }


    /// <summary>
    /// Starts a transaction on database.Connection before the handler runs and hands it over, so
    /// the handler's commands must use that transaction. BeginTransaction needs an open connection.
    /// </summary>
    private void SQLQueryOREexecute(Action<IDatabase, IDbTransaction> handler, IDatabase database = null)
        {
            IDbTransaction transaction = null;
            try
            {
                lock (LockObj)
                {
                    if (database == null)
                    { database = GetIDatabase(); }
                     transaction = database.Connection.BeginTransaction();
                    if (handler != null)
                        handler(database, transaction);
                    var strSISsql = SqlMapper.GetCachedSQLCount();
                    var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
                }
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                // The transaction is still null when getting the database or BeginTransaction
                // threw. Otherwise it is disposed here whether the handler succeeded or threw.
                if (transaction != null)
                { transaction.Dispose(); }
            }
        }

    /// <summary>
    /// Same transaction pattern as the void overload, but returns the handler's value, or
    /// default(Result) for a null handler.
    /// </summary>
    private Result SQLQueryOREexecute<Result>(Func<IDatabase, IDbTransaction, Result> handler, IDatabase database = null)
    {
      IDbTransaction transaction = null;
      try
      {
        var result = default(Result);
        lock (LockObj)
        {
                    if(database==null)
                   {database= GetIDatabase(); }
                   transaction = database.Connection.BeginTransaction();
          if (handler != null)
            result = handler(database, transaction);
          var strSISsql = SqlMapper.GetCachedSQLCount();
          var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        }
        return result;
      }
      catch (Exception ex)
      { throw ex; }
      finally
      {
        if (transaction != null)
        { transaction.Dispose(); }
      }
    }

    /// <summary>
    /// Combines predicate conversion with the begin-then-dispose transaction pattern.
    /// </summary>
    private Result SQLQueryOREexecute<Result>(Expression<Func<Model, bool>> predicate
      , Func<IDatabase, IDbTransaction, IPredicateGroup, Result> handler, IDatabase database = null)
    {
      IDbTransaction transaction = null;
      try
      {
        var result = default(Result);
        lock (LockObj)
        {
                    if(database==null)
                   {database= GetIDatabase(); }
                   transaction = database.Connection.BeginTransaction();
          if (handler != null)
          {
            var predicateInfo = PredicateConverter.FromExpression(predicate);
            result = handler(database, transaction, predicateInfo);
          }
          var strSISsql = SqlMapper.GetCachedSQLCount();
          var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        }
        return result;
      }
      catch (Exception ex)
      {
        var strSISsql = SqlMapper.GetCachedSQLCount();
        var strSISsql1 = SqlMapper.GetCachedSQL(int.MaxValue);
        throw ex;
      }
      finally
      {
        if (transaction != null)
        { transaction.Dispose(); }
      }
    }

    #endregion

    #region  RunInTransaction

    /// <summary>
    /// Reports the outcome as an int instead of an exception: 1 after database.RunInTransaction
    /// completes and -1 when it throws. Callers must check the value. Because C# locks are
    /// re-entrant, the action may call other methods of this class on the same thread without
    /// deadlock. Those nested calls fetch their own database through GetIDatabase rather than
    /// receiving this one.
    /// </summary>
    public int RunInTransaction(Action action)
    {
      return SQLQueryOREexecute(database =>
      {
        try
        {
          database.RunInTransaction(action);
          return 1;
        }
        catch (Exception ex)
        {
          return -1;
        }
      });
    }

    /// <summary>
    /// Returns the value produced by the action as run through the database's RunInTransaction.
    /// </summary>
    public Result RunInTransaction<Result>(Func<Result> action)
    {
      return SQLQueryOREexecute(database =>
      {
        try
        {
          return database.RunInTransaction(action);
        }
        catch (Exception)
        {
                      return database.RunInTransaction(action);
                   }
      });
    }

    #endregion

    #region  Insert

    /// <summary>
    /// Returns the value DapperExtensions' Insert produces for the entity, typed as object.
    /// </summary>
    public object Insert(Model entity)
    {
      return SQLQueryOREexecute(connection => connection.Insert(entity));
    }

    /// <summary>
    /// Inserts the whole sequence in one handler call and returns nothing.
    /// </summary>
    public void Insert(IEnumerable<Model> entities)
    {
      SQLQueryOREexecute(connection => connection.Insert(entities));
    }

    #endregion

    #region   Delete

    /// <summary>
    /// A null entity yields false without touching the table, though only after the lock is taken
    /// and a database fetched.
    /// </summary>
    public bool Delete(Model entity)
    {
      return SQLQueryOREexecute(connection =>
      {
        if (entity == null)
          return false;
        return connection.Delete(entity);
      });

    }

    /// <summary>
    /// For example, x =&gt; x.Id &gt; 5 becomes a group holding one FieldPredicate Id Gt 5, which
    /// is passed to Delete&lt;Model&gt;.
    /// </summary>
    public bool Delete(Expression<Func<Model, bool>> predicate)
    {
      return SQLQueryOREexecute(predicate, (connection, predicateGroup)
        => connection.Delete<Model>(predicateGroup));
    }

    #endregion

    #region  Update

    public bool Update(Model entity)
    {
      return SQLQueryOREexecute(connection =>
      {
        if (entity == null)
          return false;
        return connection.Update(entity);
      });
    }
    #endregion

    #region Count

    /// <summary>
    /// Counts the rows matching the converted predicate group.
    /// </summary>
    public int Count(Expression<Func<Model, bool>> predicate)
    {
      return SQLQueryOREexecute(predicate, (connection, predicateGroup)
        => connection.Count<Model>(predicateGroup));
    }

    public int Count()
    {
      // Passes a null predicate to Count, the same value FromExpression gives for a null lambda.
      return SQLQueryOREexecute(connection => connection.Count<Model>(null));
    }

    #endregion

    #region   select 

    /// <summary>
    /// Each read of this property runs a new full-table query; nothing is cached.
    /// </summary>
    public IEnumerable<Model> Entities
    {
      get
      {
        return SQLQueryOREexecute(connection => connection.GetList<Model>());
      }
    }

    public IEnumerable<Model> Select(Expression<Func<Model, bool>> predicate)
    {
      return SQLQueryOREexecute(predicate, (connection, predicateGroup)
        => connection.GetList<Model>(predicateGroup));
    }

    /// <summary>
    /// Looks the row up by an int key through DapperExtensions' Get&lt;Model&gt;.
    /// </summary>
    public Model SelectByPrimaryKey(int primaryKey)
    {
      return SQLQueryOREexecute(connection => connection.Get<Model>(primaryKey));
    }
    #endregion

    #region PredicateConverter

    /// <summary>
    /// Has no state of its own; Convert creates a new instance for each lambda.
    /// </summary>
    private sealed class PredicateConverter
    {
      /// <summary>
      /// A null lambda gives a null group rather than an empty one.
      /// </summary>
      public static IPredicateGroup FromExpression(Expression<Func<Model, bool>> predicate = null)
      {
        if (predicate != null)
          return Convert(predicate);
        return null;
      }

      /// <summary>
      /// Drops the lambda wrapper, parses the body and ensures the result is always a
      /// PredicateGroup. For example, x =&gt; x.Age &gt; 18 parses to a single FieldPredicate,
      /// which is then wrapped in a one-element group.
      /// </summary>
      private static PredicateGroup Convert(Expression expression)
      {
        if (expression.NodeType == ExpressionType.Lambda)
          expression = ((LambdaExpression)expression).Body;

        var converter = new PredicateConverter();
        var predicate = converter.Parse(expression);
        var group = predicate as PredicateGroup;

        if (group == null)
          group = new PredicateGroup { Predicates = new List<IPredicate> { predicate } };

        return group;
      }

      /// <summary>
      /// Flattens chains of the same operator: a &amp;&amp; b &amp;&amp; c parses as (a &amp;&amp;
      /// b) &amp;&amp; c, and the left group's children are lifted so the result is one And group
      /// [a, b, c] instead of nested groups. A child group with null Predicates is dropped.
      /// </summary>
      private IPredicate ParseGroup(BinaryExpression expression)
      {
        var group = new PredicateGroup { Predicates = new List<IPredicate>(2) };

        // Parse routes only AndAlso and OrElse here, so the default branch guards direct calls.
        switch (expression.NodeType)
        {
          case ExpressionType.AndAlso:
            group.Operator = GroupOperator.And;
            break;

          case ExpressionType.OrElse:
            group.Operator = GroupOperator.Or;
            break;

          default:
            throw new NotImplementedException();
        }

        var leftPredicate = Parse(expression.Left);
        var rightPredicate = Parse(expression.Right);

        var leftGroup = leftPredicate as PredicateGroup;
        var rightGroup = rightPredicate as PredicateGroup;

        // apply association law
        if (leftGroup?.Operator == group.Operator && leftGroup.Predicates != null)
          foreach (var predicate in leftGroup.Predicates)
            group.Predicates.Add(predicate);
        else if (leftGroup == null || leftGroup.Predicates != null)
          group.Predicates.Add(leftPredicate);

        // For example, x.A == 1 && (x.B == 2 && x.C == 3) flattens to And[A, B, C]. In x.A == 1 &&
        // (x.B == 2 || x.C == 3), the Or group stays a single child.
        if (rightGroup?.Operator == group.Operator && rightGroup.Predicates != null)
          foreach (var predicate in rightGroup.Predicates)
            group.Predicates.Add(predicate);
        else if (rightGroup == null || rightGroup.Predicates != null)
          group.Predicates.Add(rightPredicate);

        return group;
      }

      /// <summary>
      /// Accepts the entity member on either side of the comparison; the other side is taken as the
      /// value.
      /// </summary>
      private IPredicate ParseField(BinaryExpression expression)
      {
        string fieldName;
        Expression valExpression;
        var mirrored = false;

        // The left side wins when it is a parameter member; only otherwise is the right side
        // tried.
        if (TryGetField(expression.Left, out fieldName))
          valExpression = expression.Right;
        else if (TryGetField(expression.Right, out fieldName))
        {
          valExpression = expression.Left;
          mirrored = true;
        }
        else
          throw new NotImplementedException("Doing something fancy?");

        object value;

        // Constants are read directly; anything else, such as a captured local or a method call,
        // is compiled and invoked once during parsing.
        if (valExpression.NodeType == ExpressionType.Constant)
          value = ((ConstantExpression)valExpression).Value;
        else
          value = InvokeExpression(valExpression);

        var nodeType = expression.NodeType;
        // Keeps the meaning when the field is on the right: 5 < x.Age becomes Age Gt 5. Equal and
        // NotEqual are symmetric and stay unchanged.
        if (mirrored)
        {
          if (nodeType == ExpressionType.LessThan) nodeType = ExpressionType.GreaterThan;
          else if (nodeType == ExpressionType.GreaterThan) nodeType = ExpressionType.LessThan;
          else if (nodeType == ExpressionType.LessThanOrEqual) nodeType = ExpressionType.GreaterThanOrEqual;
          else if (nodeType == ExpressionType.GreaterThanOrEqual) nodeType = ExpressionType.LessThanOrEqual;
        }

        // NotEqual has no operator of its own and becomes Eq with Not set.
        switch (nodeType)
        {
          case ExpressionType.Equal:
            return new FieldPredicate<Model>() { Not = false, Operator = Operator.Eq, PropertyName = fieldName, Value = value };
          case ExpressionType.NotEqual:
            return new FieldPredicate<Model>() { Not = true, Operator = Operator.Eq, PropertyName = fieldName, Value = value };
          case ExpressionType.LessThan:
            return new FieldPredicate<Model>() { Not = false, Operator = Operator.Lt, PropertyName = fieldName, Value = value };
          case ExpressionType.LessThanOrEqual:
            return new FieldPredicate<Model>() { Not = false, Operator = Operator.Le, PropertyName = fieldName, Value = value };
          case ExpressionType.GreaterThan:
            return new FieldPredicate<Model>() { Not = false, Operator = Operator.Gt, PropertyName = fieldName, Value = value };
          case ExpressionType.GreaterThanOrEqual:
            return new FieldPredicate<Model>() { Not = false, Operator = Operator.Ge, PropertyName = fieldName, Value = value };

          default:
            throw new NotImplementedException();
        }
      }

      /// <summary>
      /// Pushes the NOT down the parsed tree using De Morgan's laws. Groups swap And and Or and
      /// return true so that their children are visited; field predicates toggle Not and stop
      /// there. For example, !(x.A == 1 &amp;&amp; x.B &gt; 2) becomes Or[not A Eq 1, not B Gt 2].
      /// Any other predicate type throws.
      /// </summary>
      private IPredicate ParseUnaryNot(UnaryExpression expression)
      {
        if (expression.NodeType != ExpressionType.Not)
          throw new InvalidOperationException();

        return VisitPredicateTree(
          Parse(expression.Operand),
          p =>
          {
            // can't have NOT inside expression, lame
            var g1 = p as PredicateGroup;

            if (g1 != null)
            {
              g1.Operator = g1.Operator == GroupOperator.And
                  ? GroupOperator.Or
                  : GroupOperator.And;
              return true;
            }

            var g2 = p as IFieldPredicate;
            if (g2 != null)
            {
              g2.Not = !g2.Not;
              return false;
            }

            throw new NotImplementedException();
          });
      }

      /// <summary>
      /// Dispatches on node type; each supported shape returns a single FieldPredicate or a
      /// PredicateGroup.
      /// </summary>
      private IPredicate Parse(Expression expression)
      {
        switch (expression.NodeType)
        {
          case ExpressionType.Not:
            return ParseUnaryNot((UnaryExpression)expression);

          case ExpressionType.Equal:
          case ExpressionType.GreaterThan:
          case ExpressionType.GreaterThanOrEqual:
          case ExpressionType.LessThan:
          case ExpressionType.LessThanOrEqual:
          case ExpressionType.NotEqual:
            return ParseField((BinaryExpression)expression);

          case ExpressionType.AndAlso:
          case ExpressionType.OrElse:
            return ParseGroup((BinaryExpression)expression);

          case ExpressionType.Call:
            return ParseCall((MethodCallExpression)expression);

          case ExpressionType.MemberAccess:
            return ParseBoolMember((MemberExpression)expression);

          // for stuff like: p => true
          case ExpressionType.Constant:
            // A constant gives Eq against an empty list, (1=0), with Not set when it is true.
            return new FieldPredicate<Model>() { Not = (bool)((ConstantExpression)expression).Value, Operator = Operator.Eq, PropertyName = nameof(DBBaseModel.Id), Value = new int[0] };

          default:
            throw new NotImplementedException();
        }
      }

      /// <summary>
      /// A bare bool member such as x =&gt; x.IsActive is treated as IsActive == true; one not read
      /// off the parameter, such as a captured local, is a constant. A member of any other type throws.
      /// </summary>
      private IPredicate ParseBoolMember(MemberExpression expression)
      {
        // A static bool member has a null Expression, so the null-conditional fails the Parameter
        // test and the member is evaluated as a constant as well.
        if (expression.Type == typeof(bool) && expression.Expression?.NodeType != ExpressionType.Parameter)
          return Parse(Expression.Constant(InvokeExpression(expression)));
        if (expression.Type == typeof(bool))
          return new FieldPredicate<Model>()
          {
            Not = false,
            Operator = Operator.Eq,
            PropertyName = expression.Member.Name,
            Value = true
          };
        else
          throw new NotImplementedException(expression.Type.ToString());
      }

      /// <summary>
      /// Order matters. Static Enumerable.Contains(ids, x.Id) is checked first, then any instance
      /// method of List&lt;T&gt;, then any other method named Contains, such as string.Contains. So
      /// list.Contains(x.Id) goes to the list handler, and other List&lt;T&gt; methods like Exists
      /// throw there.
      /// </summary>
      private IPredicate ParseCall(MethodCallExpression expression)
      {
        if (expression.Method.DeclaringType == typeof(Enumerable))
          return ParseCallEnumerableFunction(expression);
        if (expression.Method.DeclaringType != null &&
            expression.Method.DeclaringType.IsGenericType &&
            expression.Method.DeclaringType.GetGenericTypeDefinition() == typeof(List<>))
          return ParseCallListFunction(expression);

        if (expression.Method.Name == "Contains")
          return ParseCallContains(expression);

        throw new NotImplementedException("ParseCall");
      }

      private IPredicate ParseCallQueryFunction(MethodCallExpression expression)
      {
        if (expression.Method.Name == "Like")
        {
          var argExpression = expression.Arguments[0] as ConstantExpression;
          var propExpression = SimplifyExpression(expression.Arguments[1]) as MemberExpression;

          if (argExpression == null || propExpression == null || propExpression.Expression.NodeType != ExpressionType.Parameter)
            throw new NotImplementedException();

          return new FieldPredicate<Model>()
          {
            Not = false,
            Operator = Operator.Like,
            PropertyName = propExpression.Member.Name,
            Value = argExpression.Value
          };
        }

        throw new NotImplementedException();
      }

      /// <summary>
      /// Turns x.Name.Contains("ab") into Name Like "%ab%". A null argument gives "%%", and
      /// wildcard characters in the value pass through unchanged.
      /// </summary>
      private IPredicate ParseCallContains(MethodCallExpression expression)
      {
        var valExpression = expression.Arguments[0];
        var fieldExpression = expression.Object as MemberExpression;

        var value = (valExpression.NodeType == ExpressionType.Constant)
            ? ((ConstantExpression)valExpression).Value
            : InvokeExpression(valExpression);

        // The string must be a member read directly off the lambda parameter. Calling Contains on
        // a captured local string throws, and by then the argument has already been evaluated.
        if (valExpression == null || fieldExpression == null || fieldExpression.Expression.NodeType != ExpressionType.Parameter)
          throw new NotImplementedException();

        return new FieldPredicate<Model>()
        {
          Not = false,
          Operator = Operator.Like,
          PropertyName = fieldExpression.Member.Name,
          Value = $"%{value}%"
        };
      }

      /// <summary>
      /// Handles ids.Contains(x.Id): the collection must be a member expression such as a captured
      /// local, so an inline new[] {1, 2} throws. The evaluated collection becomes the Eq value,
      /// which the Constant case in Parse describes as a list comparison.
      /// </summary>
      private IPredicate ParseCallEnumerableFunction(MethodCallExpression expression)
      {
        if (expression.Method.Name == "Contains")
        {
          var valExpression = expression.Arguments[0] as MemberExpression;
          var fieldExpression = SimplifyExpression(expression.Arguments[1]) as MemberExpression;

          if (valExpression == null || fieldExpression == null)
            throw new NotImplementedException();

          // When the member is read off a Nullable<T>, as in ids.Contains(x.ParentId.Value), the
          // outer member name ParentId is used instead of Value.
          var name = (Nullable.GetUnderlyingType(fieldExpression.Expression.Type) == null)
              ? fieldExpression.Member.Name
              : ((MemberExpression)fieldExpression.Expression).Member.Name;

          return new FieldPredicate<Model>()
          {
            Not = false,
            Operator = Operator.Eq,
            PropertyName = name,
            Value = InvokeExpression(valExpression)
          };
        }

        throw new NotImplementedException();
      }

      /// <summary>
      /// Handles list.Contains(x.Id). Here valExpression holds the entity member from the argument,
      /// and fieldExpression holds the list, which is evaluated to form the value.
      /// </summary>
      private IPredicate ParseCallListFunction(MethodCallExpression expression)
      {
        if (expression.Method.Name == "Contains")
        {
          var valExpression = expression.Arguments[0] as MemberExpression;
          var fieldExpression = SimplifyExpression(expression.Object) as MemberExpression;
          if (valExpression == null || fieldExpression == null)
            throw new NotImplementedException();

          // Uses the same Nullable<T> name lifting as the Enumerable case, applied to the argument
          // side.
          var name = (Nullable.GetUnderlyingType(valExpression.Expression.Type) == null)
              ? valExpression.Member.Name
              : ((MemberExpression)valExpression.Expression).Member.Name;


          return new FieldPredicate<Model>()
          {
            Not = false,
            Operator = Operator.Eq,
            PropertyName = name,
            Value = InvokeExpression(fieldExpression)
          };
        }


        throw new NotImplementedException();
      }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The callback returns true only for a node that is a PredicateGroup, which is then cast so
    /// that each child is visited. Returning false stops descent at that node. The predicate is
    /// changed in place and returned as is.
    /// </summary>
    private static IPredicate VisitPredicateTree(IPredicate predicate, Func<IPredicate, bool> callback)
    {
      if (!callback(predicate))
        return predicate;

      foreach (var childPredicate in ((PredicateGroup)predicate).Predicates)
        VisitPredicateTree(childPredicate, callback);

      return predicate;
    }

    /// <summary>
    /// Strips a single Convert level only. For an enum comparison x.Status == MyEnum.A, the left
    /// side Convert(x.Status) becomes x.Status, so the field is found.
    /// </summary>
    private static Expression SimplifyExpression(Expression expression)
    {
      if (expression.NodeType == ExpressionType.Convert)
        return ((UnaryExpression)expression).Operand; // remove coversions to object, meh

      return expression;
    }

    /// <summary>
    /// Compiles a parameterless lambda for each evaluation, boxing value types through Convert to
    /// object. The expression must not refer to the lambda's parameter.
    /// </summary>
    private static object InvokeExpression(Expression expression)
    {
      return Expression.Lambda<Func<object>>(
          Expression.Convert(expression, typeof(object))
      ).Compile().Invoke();
    }

    /// <summary>
    /// Recognizes only a member read directly off the lambda parameter. For x.Address.City, the
    /// inner Expression is a member access, so this returns false.
    /// </summary>
    private static bool TryGetField(Expression expression, out string name)
    {
      expression = SimplifyExpression(expression);

      if (expression.NodeType == ExpressionType.MemberAccess)
      {
        var memberExpression = expression as MemberExpression;

        if (memberExpression?.Expression?.NodeType == ExpressionType.Parameter)
        {
          name = memberExpression.Member.Name;
          return true;
        }
      }

      name = null;
      return false;
    }

    #endregion
  }
}
