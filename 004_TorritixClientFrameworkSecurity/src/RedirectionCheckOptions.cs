using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Provides a wrapper of <see cref="RedirectionCheckOption"/>.
/// </summary>
public class RedirectionCheckOptions : IRedirectionCheckOptions
{
   /// <summary>
   /// Gets or sets the <see cref="RedirectionCheckOption"/> value. Should only be called if you wish to overwrite
   /// the current value. Otherwise, either use <see cref="Add"/> or <see cref="Remove"/>.
   /// </summary>
   public RedirectionCheckOption Value { get; set; }

   /// <summary>
   /// Default constructor leaving options at <see cref="RedirectionCheckOption.None"/>
   /// </summary>
   public RedirectionCheckOptions() : this(RedirectionCheckOption.None)
   {
   }

   /// <summary>
   /// Constructor with default value
   /// </summary>
   /// <param name="value">Initial value to set</param>
   public RedirectionCheckOptions(RedirectionCheckOption value)
   {
      // Goes through Set so construction and later overwrites share a single assignment path.
      Set(value);
   }

   /// <summary>
   /// Gets the current value
   /// </summary>
   /// <returns>The <see cref="RedirectionCheckOption"/> representing the current set of options in order</returns>
   public RedirectionCheckOption Get()
   {
      return Value;
   }

   /// <summary>
   /// Sets the <see cref="RedirectionCheckOption"/> value. This will overwrite the current value
   /// </summary>
   /// <param name="value">The value to set</param>
   public void Set(RedirectionCheckOption value)
   {
      Value = value;
   }

   /// <summary>
   /// Adds a value to the existing value
   /// </summary>
   /// <param name="value">The value to add</param>
   public void Add(RedirectionCheckOption value)
   {
      // Bitwise OR merges the given flags into the current set; adding a flag that is already
      // present leaves the value unchanged.
      Value |= value;
   }

   /// <summary>
   /// Removes a value to the existing value
   /// </summary>
   /// <param name="value">The value to remove. If the value does not exist it will be ignored</param>
   public void Remove(RedirectionCheckOption value)
   {
      // Clearing with the complement removes only the given bits, so removing a flag that is not
      // set is a no-op rather than an error.
      Value &= ~value;
   }

   /// <summary>
   /// Checks if the current value contains a specific value
   /// </summary>
   /// <param name="value">The value to check</param>
   /// <returns>True if the current value contains the specified value</returns>
   public bool Contains(RedirectionCheckOption value)
   {
      // HasFlag is true only when every bit of the argument is set, so a combined value needs all
      // of its flags; passing None always returns true.
      return Value.HasFlag(value);
   }

   /// <summary>
   /// Resets the value options to <see cref="RedirectionCheckOption.None"/>
   /// </summary>
   public void Reset()
   {
      // Reset is the same as overwriting with None, which clears every flag.
      Set(RedirectionCheckOption.None);
   }
}
