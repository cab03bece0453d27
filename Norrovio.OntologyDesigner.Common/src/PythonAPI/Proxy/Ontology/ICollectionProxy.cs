/*
 * Read-only indexed collection: items are fetched by integer position, alongside a count.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ICollectionProxy<T>
    {
        T GetItem(int i);
        int Count { get; }
    }
}
