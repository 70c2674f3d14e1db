/*
 * AttributeAddCapsule.cs imports "Interaction" from inside the Examples namespace, which names
 * this namespace. Nothing in it is used.
 */
namespace SpaceClaim.Api.V22.Examples.Interaction
{
}
