#!/bin/sh
# CGI wrapper for lighttpd.conf: the TIME program reads the request from the environment itself (PATH_INFO,
# REQUEST_METHOD, QUERY_STRING, CONTENT_LENGTH with the body on stdin); fewer than 3 arguments make it a CGI run,
# the first one names the system.
exec mono "$(dirname "$0")/../bin/Debug/net48/I32TIMEU4.exe" "$I32_SYSTEM"
