#!/bin/sh
# Stands in for the product's web server (configuration, update and installer files):
# serves this folder on 127.0.0.1, port $1 (default 8765).
cd "$(dirname "$0")" && exec python3 -m http.server --bind 127.0.0.1 "${1:-8765}"
