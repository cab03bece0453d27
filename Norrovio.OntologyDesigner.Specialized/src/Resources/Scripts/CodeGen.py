# Built-in "Code generation" script. For each content class of the project definition it writes
# one C# file holding the class in its namespace, its base class and one member per property,
# taken from the Template of the property's class ($CodeName$ stands for the property's code name).
# The files go to the core model generation project, under the core model generation path.
from System import Environment
from System.IO import Directory, File, Path

def full_name(cls):
    if cls.Namespace:
        return cls.Namespace + "." + cls.ClassName
    return cls.ClassName

def class_code(cls):
    indent = "    " if cls.Namespace else ""
    lines = []
    if cls.Namespace:
        lines.append("namespace " + cls.Namespace)
        lines.append("{")
    header = "public class " + cls.ClassName
    if cls.BaseClass is not None:
        header += " : " + full_name(cls.BaseClass)
    lines.append(indent + header)
    lines.append(indent + "{")
    for prop in cls.Properties:
        template = prop.PropertyClass.Template if prop.PropertyClass is not None else None
        if template:
            lines.append(indent + "    " + template.replace("$CodeName$", prop.CodeName))
    lines.append(indent + "}")
    if cls.Namespace:
        lines.append("}")
    return Environment.NewLine.join(lines) + Environment.NewLine

project = api.Ide.CoreModelGenerationProject
parts = [p for p in (api.Definition.CoreModelGenerationPath or "").replace("\\", "/").split("/") if p]

# The folders down the generation path are made part of the project first.
folder = project
for part in parts:
    folder = folder.EnsureFolder(part)

directory = Path.Combine(Path.GetDirectoryName(project.FullName), *parts)
Directory.CreateDirectory(directory)

count = 0
for cls in api.Definition.ContentClasses:
    fileName = Path.Combine(directory, cls.ClassName + ".cs")
    File.WriteAllText(fileName, class_code(cls))
    folder.AddFromFile(fileName)
    api.Ide.Output("Generated " + fileName + "\n")
    count += 1

api.Ide.Output("Code generation finished: %d class(es)\n" % count)
