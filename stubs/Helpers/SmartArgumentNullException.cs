// Stand-in for the general framework (LORVIVIO.Editor): argument-null exception named by a lambda.
using System;
using System.Linq.Expressions;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// An <see cref="ArgumentNullException"/> that takes the parameter name from a lambda such as <c>() => dictionary</c>.
    /// </summary>
    public class SmartArgumentNullException : ArgumentNullException
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="SmartArgumentNullException"/> class.
        /// </summary>
        public SmartArgumentNullException(Expression<Func<Object>> parameter)
            : base(GetName(parameter))
        {
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Gets the name of the member captured by the lambda.
        /// </summary>
        private static String GetName(Expression<Func<Object>> parameter)
        {
            Expression body = parameter == null ? null : parameter.Body;
            UnaryExpression unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }

            MemberExpression member = body as MemberExpression;
            return member != null ? member.Member.Name : null;
        }
        #endregion // Methods
    } // SmartArgumentNullException
} // LORVIVIO.Editor
