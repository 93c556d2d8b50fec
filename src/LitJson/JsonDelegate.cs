/*
 * Delegate types for JSON exporters, importers and wrapper factories; the untyped forms are
 * internal and the generic forms are public.
 */
namespace LitJson
{

	// Internal use only
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

	internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    
    public delegate IJsonWrapper WrapperFactory ();
}
