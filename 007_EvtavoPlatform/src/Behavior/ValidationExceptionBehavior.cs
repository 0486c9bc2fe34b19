/*
 * Listens for bubbling Validation.Error events on an element and its children, and keeps a running
 * count of errors that carry an exception. After each counted change it passes the new total to
 * the element's DataContext, if the DataContext implements IValidationExceptionHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
namespace Evtavo.Platform.Behavior
{
    /// <summary>
    ///  使ViewModel可以访问验证异常数目
    /// </summary>

    public class ValidationExceptionBehavior : System.Windows.Interactivity.Behavior<FrameworkElement>
    {
        private int validationExceptionCount = 0;

        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(Validation.ErrorEvent, new System.EventHandler<ValidationErrorEventArgs>(OnValidationError));
        }

        private void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Errors without an exception, such as plain ValidationRule failures, leave the count
            // unchanged and trigger no report.
            if (e.Error.Exception == null)
            {
                return;
            }

            if (e.Action == ValidationErrorEventAction.Added)
            {
                validationExceptionCount++;
            }
            else
            {
                validationExceptionCount--;
            }            

            // The DataContext is looked up on every event, so a context set later still receives
            // the current total, e.g. 2 after two Added events.
            if (AssociatedObject.DataContext is IValidationExceptionHandler)
            {
                ((IValidationExceptionHandler)AssociatedObject.DataContext).ValidationExceptionsChanged(validationExceptionCount);
            }
        }
    }

    public interface IValidationExceptionHandler
    {
        void ValidationExceptionsChanged(int count);
    }

}
