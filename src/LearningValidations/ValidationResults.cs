/*
 * Empty base type for result objects; CrossValidationResults derives from it.
 */
namespace CreditScoring.LearningValidations
{
    public class ValidationResults
    {
    }
}
