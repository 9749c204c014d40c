/*
 * Exception that carries the CompilerResults of a script compile, so a handler can read the
 * compiler's errors from it.
 */
using System;
using System.CodeDom.Compiler;

namespace JalveVex.Reporting.Rendering {
  public class ScriptException : Exception {

    CompilerResults compilerResults;

    public ScriptException(CompilerResults compilerResults) {
      this.compilerResults = compilerResults;
    }

    public CompilerResults CompilerResults {
      get { return compilerResults; }
    }
  }
}
