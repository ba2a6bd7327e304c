/*
 * Lets Include take a lambda instead of a string path. GetPropertyName turns the lambda into a
 * member name, and the string-based Include on ObjectQuery does the loading.
 */
using System;
using System.Data.Objects;
using System.Linq.Expressions;

namespace Repository.Helpers
{
	public static class ObjectQueryExtension
	{
		public static ObjectQuery<T> Include<T>(this ObjectQuery<T> query, Expression<Func<T, object>> selector)
		{
			var targetPath = GetPropertyName(selector);
			return query.Include(targetPath);
		}

		static string GetPropertyName<T>(Expression<Func<T, object>> expression)
		{
			// Only a direct member access works: o => o.RolePermissions gives "RolePermissions",
			// and o => o.A.B gives just "B". A value-type member is wrapped in a conversion, so it
			// is not a MemberExpression and throws.
			var memberExpression = expression.Body as MemberExpression;
			if (memberExpression == null)
				throw new ArgumentException("Expression body must be a member expression");
			return memberExpression.Member.Name;
		}
	}
}
