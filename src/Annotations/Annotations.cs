using System;

namespace FolderVisualizer.Annotations
{
      /// <summary>
      /// Indicates that the value of the marked element could be <c>null</c> sometimes,
      /// so the check for <c>null</c> is necessary before its usage.
      /// </summary>
      /// <example><code>
      /// [CanBeNull] public object Test() { return null; }
      /// public void UseTest() {
      ///   var p = Test();
      ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
      /// }
      /// </code></example>
      [AttributeUsage(
          AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
          AttributeTargets.Parameter | AttributeTargets.Delegate,
          AllowMultiple = false, Inherited = true)]
        public sealed class CanBeNullAttribute : Attribute {
        }

      /// <summary>
      /// Indicates that the value of the marked element could never be <c>null</c>.
      /// </summary>
      /// <example><code>
      /// [NotNull] public object Foo() {
      ///   return null; // Warning: Possible 'null' assignment
      /// }
      /// </code></example>
      [AttributeUsage(
          AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
          AttributeTargets.Parameter | AttributeTargets.Delegate,
          AllowMultiple = false, Inherited = true)]
      public sealed class NotNullAttribute : Attribute {
      }

      /// <summary>
      /// Indicates that the marked method builds string by format pattern and (optional) arguments.
      /// As by parameter can be a constant string or used string localization.
      /// </summary>
      /// <remarks>
      /// Parameter, which contains format string, should be given in constructor.
      /// </remarks>
      /// <example><code>
      /// [StringFormatMethod("message")]
      /// public void ShowError(string message, params object[] args) { /* do something */ }
      /// public void Foo() {
      ///   ShowError("Failed: {0}"); // Warning: Non-existing argument in format string
      /// }
      /// </code></example>
      [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
      public sealed class StringFormatMethodAttribute : Attribute {
        /// <summary>
        /// Stores the name of the parameter that holds the format string.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName) {
          FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// The name given in the constructor; it is set only there.
        /// </summary>
        public string FormatParameterName { get; private set; }
      }

      /// <summary>
      /// Indicates that the function argument should be string literal and match one
      /// of the parameters of the caller function. For example, ReSharper annotates
      /// the parameter of <see cref="System.ArgumentNullException"/>.
      /// </summary>
      /// <example><code>
      /// public void Foo(string param) {
      ///   if (param == null)
      ///     throw new ArgumentNullException("par"); // Warning: Cannot resolve symbol
      /// }
      /// </code></example>
      [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
      public sealed class InvokerParameterNameAttribute : Attribute {
      }

      /// <summary>
      /// Indicates that the method is contained in a type that implements
      /// System.ComponentModel.INotifyPropertyChanged interface and this method
      /// is used to notify that some property value changed.
      /// </summary>
      /// <remarks>
      /// The method should be non-static and conform to one of the supported signatures:
      /// <list>
      /// <item><c>NotifyChanged(string)</c></item>
      /// <item><c>NotifyChanged(params string[])</c></item>
      /// <item><c>NotifyChanged{T}(Expression{Func{T}})</c></item>
      /// <item><c>NotifyChanged{T,U}(Expression{Func{T,U}})</c></item>
      /// <item><c>SetProperty{T}(ref T, T, string)</c></item>
      /// </list>
      /// </remarks>
      /// <example><code>
      /// public class Foo : INotifyPropertyChanged {
      ///   public event PropertyChangedEventHandler PropertyChanged;
      ///
      ///   [NotifyPropertyChangedInvocator]
      ///   protected virtual void NotifyChanged(string propertyName) { ... }
      ///
      ///   private string _name;
      ///   public string Name {
      ///     get { return _name; }
      ///     set { _name = value; NotifyChanged("LastName"); /* Warning */ }
      ///   }
      /// }
      /// </code>
      /// Examples of generated notifications:
      /// <list>
      /// <item><c>NotifyChanged("Property")</c></item>
      /// <item><c>NotifyChanged(() => Property)</c></item>
      /// <item><c>NotifyChanged((VM x) => x.Property)</c></item>
      /// <item><c>SetProperty(ref myField, value, "Property")</c></item>
      /// </list>
      /// </example>
      [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
      public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute {
        /// <summary>
        /// The parameterless form leaves ParameterName null.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute() {
        }

        /// <summary>
        /// Names the parameter that carries the changed property name.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute(string parameterName) {
          ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
      }

      /// <summary>
      /// Describes dependency between method input and output.
      /// </summary>
      /// <syntax>
      /// <p>Function Definition Table syntax:</p>
      /// <list>
      /// <item>FDT      ::= FDTRow [;FDTRow]*</item>
      /// <item>FDTRow   ::= Input =&gt; Output | Output &lt;= Input</item>
      /// <item>Input    ::= ParameterName: Value [, Input]*</item>
      /// <item>Output   ::= [ParameterName: Value]* {halt|stop|void|nothing|Value}</item>
      /// <item>Value    ::= true | false | null | notnull | canbenull</item>
      /// </list>
      /// If method has single input parameter, it's name could be omitted.<br/>
      /// Using <c>halt</c> (or <c>void</c>/<c>nothing</c>, which is the same)
      /// for method output means that methods doesn't return normally (throws or terminates the process).<br/>
      /// Value <c>canbenull</c> is only applicable for output parameters.<br/>
      /// You can use multiple <c>[ContractAnnotation]</c> for each FDT row,
      /// or use single attribute with rows separated by semicolon.<br/>
      /// </syntax>
      /// <examples><list>
      /// <item><code>
      /// [ContractAnnotation("=> halt")]
      /// public void TerminationMethod()
      /// </code></item>
      /// <item><code>
      /// [ContractAnnotation("halt &lt;= condition: false")]
      /// public void Assert(bool condition, string text) // regular assertion method
      /// </code></item>
      /// <item><code>
      /// [ContractAnnotation("s:null => true")]
      /// public bool IsNullOrEmpty(string s) // string.IsNullOrEmpty()
      /// </code></item>
      /// <item><code>
      /// // A method that returns null if the parameter is null,
      /// and not null if the parameter is not null
      /// [ContractAnnotation("null => null; notnull => notnull")]
      /// public object Transform(object data)
      /// </code></item>
      /// <item><code>
      /// [ContractAnnotation("s:null=>false; =>true,result:notnull; =>false, result:null")]
      /// public bool TryParse(string s, out Person result)
      /// </code></item>
      /// </list></examples>
      [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
      public sealed class ContractAnnotationAttribute : Attribute {
        /// <summary>
        /// Same as the two-argument form with forceFullStates set to false.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
            : this(contract, false) {
        }

        /// <summary>
        /// Contract uses the table syntax described above. Example: "s:null =&gt; true" means a
        /// null s makes the method return true.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates) {
          Contract = contract;
          ForceFullStates = forceFullStates;
        }

        public string Contract { get; private set; }

        public bool ForceFullStates { get; private set; }
      }

      /// <summary>
      /// Indicates that marked element should be localized or not.
      /// </summary>
      /// <example><code>
      /// [LocalizationRequiredAttribute(true)]
      /// public class Foo {
      ///   private string str = "my string"; // Warning: Localizable string
      /// }
      /// </code></example>
      [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
      public sealed class LocalizationRequiredAttribute : Attribute {
        /// <summary>
        /// Without an argument the element is marked as requiring localization.
        /// </summary>
        public LocalizationRequiredAttribute()
            : this(true) {
        }

        public LocalizationRequiredAttribute(bool required) {
          Required = required;
        }

        public bool Required { get; private set; }
      }

      /// <summary>
      /// Indicates that value of marked element never be compared with true or false
      /// by == or != operators.
      /// </summary>
      /// <example><code>
      /// [CannotApplyEqualityOperator]
      /// class NoEquality { }
      /// class UsesNoEquality {
      ///   public void Test() {
      ///     var ca1 = new NoEquality();
      ///     if (ca1 != null) { // Warning
      ///     }
      ///   }
      /// }
      /// </code></example>
      [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
          AllowMultiple = false, Inherited = true)]
      public sealed class CannotApplyEqualityOperatorAttribute : Attribute {
      }

      /// <summary>
      /// When applied to a target attribute, specifies a requirement for any type marked
      /// with the target attribute to implement or inherit specific type or types.
      /// </summary>
      /// <example><code>
      /// [BaseTypeRequired(typeof(IComponent)] // Specify requirement
      /// public class ComponentAttribute : Attribute {}
      /// [Component] // ComponentAttribute requires implementing IComponent interface
      /// public class SpecialComponentClass {}
      /// </code></example>
      [BaseTypeRequired(typeof(Attribute))]
      [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
      public sealed class BaseTypeRequiredAttribute : Attribute {
        /// <summary>
        /// Classes marked with the target attribute must derive from or implement baseType.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType) {
          BaseType = baseType;
        }

        [NotNull] public Type BaseType { get; private set; }
      }
}
