/*
 * Combines any number of IConstraints into one check, using the rule chosen at construction: All
 * needs every member to pass, and Any needs at least one to pass. Add, Remove and Verify all take
 * the same lock. Members can therefore be added or removed from other threads, and each
 * verification runs against a list that stays fixed until it finishes.
 */
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Aggregated constraints
    /// </summary>
    public class AggregatedConstraints : IConstraints
    {
        /// <summary>
        /// Fixed for the object's lifetime and defaults to All, so callers that pass nothing get
        /// the strictest combination.
        /// </summary>
        private readonly ConstraintsVerificationRule contraintsVerificationRule;
        private readonly List<IConstraints> constraints = new List<IConstraints>();
        private readonly object _constraintsLock = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_contraintsVerificationRule">constraint verification rule</param>
        public AggregatedConstraints(ConstraintsVerificationRule _contraintsVerificationRule = ConstraintsVerificationRule.All)
        {
            contraintsVerificationRule = _contraintsVerificationRule;
        }

        /// <summary>
        /// Add a constraint
        /// </summary>
        /// <param name="constraint">constraint</param>
        public void Add(IConstraints constraint)
        {
            lock (_constraintsLock)
            {
                // Duplicates and nulls are not rejected; a null entry would fail only later,
                // inside Verify.
                constraints.Add(constraint);
            }
        }

        /// <summary>
        /// Remove a constraint
        /// </summary>
        /// <param name="constraint">constraint</param>
        public void Remove(IConstraints constraint)
        {
            lock (_constraintsLock)
            {
                // List.Remove drops only the first equal entry, so a constraint added twice must
                // be removed twice.
                constraints.Remove(constraint);
            }
        }

        /// <summary>
        /// Verify that constraints are met
        /// </summary>
        /// <param name="info">validation info</param>
        /// <returns><c>true</c> if they are met, otherwise <c>false</c></returns>
        public bool Verify(IValidationInfo info)
        {
            lock (_constraintsLock)
            {
                // Throws instead of returning a result, because LINQ gives true for All and false
                // for Any on an empty list, and either answer would be meaningless.
                if (constraints.Count == 0)
                {
                    throw new InvalidOperationException("constraints is empty.");
                }

                switch (contraintsVerificationRule)
                {
                    case ConstraintsVerificationRule.All:
                        // Stops at the first failing constraint: with three members where the
                        // second fails, the third is never called.
                        return constraints.All(constraint => constraint.Verify(info));
                    case ConstraintsVerificationRule.Any:
                        // Stops at the first constraint that passes.
                        return constraints.Any(constraint => constraint.Verify(info));
                }
            }

            // Reached only for a rule value other than All or Any, which yields false.
            return false;
        }
    }
}
