// Stand-in for UnityHTTP: written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
public class Request { }
public class Response { }
}
