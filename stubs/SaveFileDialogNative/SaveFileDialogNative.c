/*
 * Stands in for the unmanaged-export build step that, on Windows, exports the SaveFileDialog
 * plug-in's C# entry points (SaveFileDialog.SaveFileDialogPlugin) to native callers.
 * The build of SaveFileDialog/SaveFileDialog.csproj compiles it as libSaveFileDialog.so and
 * puts it beside SaveFileDialog.exe; each exported function forwards its call to the managed entry
 * point of the same name through Mono's embedding API. It is not linked against libmono: its Mono
 * symbols bind to the Mono runtime that loads it.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/exception.h>
#include <mono/metadata/object.h>

/* Finds the managed entry point in the SaveFileDialog.exe that lies in this library's folder. */
static MonoMethod *FindEntryPoint(MonoDomain *lDomain, const char *lName, int lParamCount)
{
	Dl_info lInfo;
	char lFolder[PATH_MAX];
	char lPath[PATH_MAX];

	dladdr((void *)FindEntryPoint, &lInfo);
	strncpy(lFolder, lInfo.dli_fname, sizeof(lFolder) - 1);
	lFolder[sizeof(lFolder) - 1] = '\0';
	snprintf(lPath, sizeof(lPath), "%s/SaveFileDialog.exe", dirname(lFolder));

	MonoAssembly *lAssembly = mono_domain_assembly_open(lDomain, lPath);
	MonoClass *lClass = mono_class_from_name(mono_assembly_get_image(lAssembly), "SaveFileDialog", "SaveFileDialogPlugin");
	return mono_class_get_method_from_name(lClass, lName, lParamCount);
}

/* Invokes the entry point and passes a managed exception on to the caller. */
static MonoObject *Invoke(MonoMethod *lMethod, void **lArgs)
{
	MonoObject *lException = NULL;
	MonoObject *lResult = mono_runtime_invoke(lMethod, NULL, lArgs, &lException);

	if (lException != NULL)
		mono_raise_exception((MonoException *)lException);
	return lResult;
}

static MonoString *NewString(MonoDomain *lDomain, const char *lText)
{
	return lText == NULL ? NULL : mono_string_new(lDomain, lText);
}

char *ShowMSSaveFileDialog(const char *lpInitialDirectory, const char *lpFileExtensionFilter, const char *lpTitle, int filterIndex, int addExtension, int overwritePrompt, int restoreDirectory)
{
	MonoDomain *lDomain = mono_domain_get();
	MonoBoolean lAddExtension = addExtension != 0;
	MonoBoolean lOverwritePrompt = overwritePrompt != 0;
	MonoBoolean lRestoreDirectory = restoreDirectory != 0;
	void *lArgs[] = { NewString(lDomain, lpInitialDirectory), NewString(lDomain, lpFileExtensionFilter), NewString(lDomain, lpTitle), &filterIndex, &lAddExtension, &lOverwritePrompt, &lRestoreDirectory };

	MonoObject *lResult = Invoke(FindEntryPoint(lDomain, "ShowMSSaveFileDialog", 7), lArgs);
	return *(char **)mono_object_unbox(lResult);
}

void FreeString(void)
{
	Invoke(FindEntryPoint(mono_domain_get(), "FreeString", 0), NULL);
}
