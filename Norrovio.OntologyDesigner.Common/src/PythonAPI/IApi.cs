/*
 * The root object for the Python API. It exposes the current and native definitions and the
 * indexed templates as proxies, along with the IDE, a Verify check and two flags. Indices passed
 * to GetTemplate are meant to lie below TemplateCount.
 */
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI
{
	public interface IApi
	{
		bool Verify();
		IDefinitionProxy Definition { get; }
		IDefinitionProxy Native { get; }
		int TemplateCount { get; }
		IDefinitionProxy GetTemplate(int index);
		IIde Ide { get; }
		bool IsFileSpecialEditableNativeFile { get; }
		bool IsNewSystem { get; }
	}
}
