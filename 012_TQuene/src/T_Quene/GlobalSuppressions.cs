using System.Diagnostics.CodeAnalysis;

// This file is used by Code Analysis to maintain SuppressMessage 
// attributes that are applied to this project.
// Project-level suppressions either have no target or are given 
// a specific target and scoped to a namespace, type, member, etc.

[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotUseUnderscore", Justification = "对应类，系统提供属性，可继续使用", Scope = "member", Target = "~M:T_Quene.Model.GetModel4.GetTimeType~System.String")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeCamelCase", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotUseUnderscore", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1117:ParametersMustBeOnSameLineOrSeparateLines", Justification = "<Pending>")]
[assembly: SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1512:SingleLineCommentsMustNotBeFollowedByBlankLine", Justification = "<Pending>")]
