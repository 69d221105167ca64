/*
 * An empty subclass that behaves exactly like the standard HashSet.
 */
using System.Collections.Generic;

public class HashSet_Flash<T> : HashSet<T>
{
}
