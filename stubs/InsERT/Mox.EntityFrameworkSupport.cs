// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using InsERT.Mox.Validation;

namespace InsERT.Mox.EntityFrameworkSupport
{
    /// <summary>
    /// Encja bazy firmy; zbiera błędy walidacji z ostatniego zapisu
    /// </summary>
    public abstract class Encja : ITypedDataErrorInfo
    {
        private readonly List<KeyValuePair<BladDanych, string>> bledy = new List<KeyValuePair<BladDanych, string>>();

        internal bool MaBledy
        {
            get { return bledy.Count > 0; }
        }

        /// <summary>
        /// Dodaje błąd encji albo, gdy podano pole, błąd tego pola
        /// </summary>
        internal void DodajBlad(string opis, string pole = null)
        {
            bledy.Add(new KeyValuePair<BladDanych, string>(new BladDanych(opis), pole));
        }

        internal void WyczyscBledy()
        {
            bledy.Clear();
        }

        IEnumerable<IDataError> ITypedDataErrorInfo.Errors
        {
            get { return bledy.Where(b => b.Value == null).Select(b => (IDataError)b.Key).ToList(); }
        }

        IEnumerable<IGrouping<IDataError, string>> ITypedDataErrorInfo.MemberErrors
        {
            get { return bledy.Where(b => b.Value != null).GroupBy(b => (IDataError)b.Key, b => b.Value).ToList(); }
        }
    }

    /// <summary>
    /// Dostęp do encji jednego rodzaju w bazie firmy
    /// </summary>
    public class DaneEncji<T>
    {
        internal readonly List<T> Lista;

        internal DaneEncji(List<T> lista)
        {
            Lista = lista;
        }

        /// <summary>
        /// Wszystkie encje jako zapytanie LINQ; jak w bazie danych, odwołanie przez pustą encję powiązaną daje wartość domyślną zamiast wyjątku
        /// </summary>
        public IQueryable<T> Wszystkie()
        {
            return new ZapytanieEncji<T>(new DostawcaZapytanEncji(Lista.AsQueryable()), null);
        }
    }

    /// <summary>Korzeń zapytania: lista encji, na której zapytanie się wykonuje</summary>
    internal interface IKorzenZapytania
    {
        Expression Zrodlo { get; }
    }

    internal sealed class ZapytanieEncji<T> : IOrderedQueryable<T>, IKorzenZapytania
    {
        private readonly DostawcaZapytanEncji dostawca;

        public ZapytanieEncji(DostawcaZapytanEncji dostawca, Expression wyrazenie)
        {
            this.dostawca = dostawca;
            Expression = wyrazenie ?? Expression.Constant(this);
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public Expression Expression { get; }

        public IQueryProvider Provider
        {
            get { return dostawca; }
        }

        public Expression Zrodlo
        {
            get { return dostawca.Zrodlo; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return dostawca.Wykonaj<T>(Expression).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal sealed class DostawcaZapytanEncji : IQueryProvider
    {
        private readonly IQueryable zrodlo;

        public DostawcaZapytanEncji(IQueryable zrodlo)
        {
            this.zrodlo = zrodlo;
        }

        internal Expression Zrodlo
        {
            get { return zrodlo.Expression; }
        }

        public IQueryable CreateQuery(Expression expression)
        {
            Type element = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(ZapytanieEncji<>).MakeGenericType(element), this, expression);
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new ZapytanieEncji<TElement>(this, expression);
        }

        public object Execute(Expression expression)
        {
            return zrodlo.Provider.Execute(Przepisz(expression));
        }

        public TResult Execute<TResult>(Expression expression)
        {
            return zrodlo.Provider.Execute<TResult>(Przepisz(expression));
        }

        internal IEnumerable<T> Wykonaj<T>(Expression expression)
        {
            // Queries run in memory through LINQ to Objects, so any method or member used in a
            // query simply executes, whereas Entity Framework throws for expressions it cannot
            // translate to SQL. String comparisons here are ordinal and case-sensitive, while on
            // SQL Server they follow the database collation.
            return zrodlo.Provider.CreateQuery<T>(Przepisz(expression));
        }

        private Expression Przepisz(Expression expression)
        {
            return new PrzepisanieZapytania().Visit(expression);
        }
    }

    /// <summary>
    /// Podstawia listy encji za korzenie zapytania i zabezpiecza odwołania przez puste encje powiązane (jak SQL: null zamiast wyjątku)
    /// </summary>
    internal sealed class PrzepisanieZapytania : ExpressionVisitor
    {
        protected override Expression VisitConstant(ConstantExpression node)
        {
            IKorzenZapytania korzen = node.Value as IKorzenZapytania;
            return korzen != null ? korzen.Zrodlo : node;
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            Expression obiekt = Visit(node.Expression);
            return Zabezpiecz(obiekt, node.Update(obiekt));
        }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            Expression obiekt = Visit(node.Object);
            return Zabezpiecz(obiekt, node.Update(obiekt, Visit(node.Arguments)));
        }

        private static Expression Zabezpiecz(Expression obiekt, Expression wynik)
        {
            if (obiekt == null || obiekt.Type.IsValueType || wynik.Type == typeof(void)
                || obiekt.NodeType == ExpressionType.Parameter || obiekt.NodeType == ExpressionType.Constant)
            {
                return wynik;
            }
            return Expression.Condition(Expression.ReferenceEqual(obiekt, Expression.Constant(null, obiekt.Type)), Expression.Default(wynik.Type), wynik);
        }
    }
}
