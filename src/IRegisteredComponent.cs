/*
 * Lets a component report which base class type it is registered under.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
